using Bill.Game;
using UnityEngine;
using Framework;

namespace GuiView
{
	public class UnlockedCueMenu : UnlockedMenu
	{
		public UnlockedCueMenu(uint _z) : base(BehaviourScript.get().prefabMenuItemUnlock, _z, 718, 345)
		{
			type = GamePropertyType.CUES;
			positioningCue();
		}

		
		private void positioningCue()
		{

			IGuiTransform t = trnsfrm.FindGui("img");
			t.guiTexture.sizes = MyVector2.set(555, 30, CoordSpace.CS_SCREEN);
			Shared.UsefulFunc.scaleRect(t.guiTexture, ratio);
			MyVector2 vec = new MyVector2();
			vec.Set(0 * rx, -10 * ry);
			t.localPosition = vec;
		}

		public override void setWndParams (string _titleText, Texture _texShop, UnlockedMenuType _menuType, GamePrice _price, int _propId)
		{
			base.setWndParams (_titleText, _texShop, _menuType, _price, _propId);
			IGuiTransform t = trnsfrm.FindGui("img");
			t.guiTexture.texture = _texShop;
			MyVector2 vec = t.guiTexture.sizes;
			// The width is kept and the height follows the texture. For a scaled width of 555 and
			// a 1024×64 texture, the height becomes 555 × 64/1024 ≈ 34.7.
			vec.y = vec.x * ((float)_texShop.height / (float)_texShop.width);
			t.guiTexture.sizes = vec;
		}
	}
}
