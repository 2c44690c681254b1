using Bill.Game;
using UnityEngine;
using Framework;

namespace GuiView
{
	public class UnlockedBallMenu : UnlockedMenu
	{
		public UnlockedBallMenu(uint _z) : base(BehaviourScript.get().prefabMenuItemUnlock, _z, 718, 496)
		{
			type = GamePropertyType.BALLS;
			positioningBall();
		}

		
		private void positioningBall()
		{
			IGuiTransform t = trnsfrm.FindGui("img");
			t.guiTexture.sizes = MyVector2.set(570, 174, CoordSpace.CS_SCREEN);
			Shared.UsefulFunc.scaleRect(t.guiTexture, ratio);
			MyVector2 vec = new MyVector2();
			vec.Set(0, -10 * ry);
			t.localPosition = vec;
		}
		
		public override void setWndParams (string _titleText, Texture _texShop, UnlockedMenuType _menuType, GamePrice _price, int _propId)
		{
			
			base.setWndParams (_titleText, _texShop, _menuType, _price, _propId);

			IGuiTransform t = trnsfrm.FindGui("img");
			// Only the texture is swapped. The size set in positioningBall stays, whatever the
			// texture's aspect.
			t.guiTexture.texture = _texShop;
		}
	}
}
