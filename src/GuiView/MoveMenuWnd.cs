/*
 * A text label with a background that fades in, holds, and fades out by tweening the shared alpha
 * alfa. Every tween step writes that alpha into both colours. After the fade-out the window
 * detaches itself, and hide stops the tween and detaches it at once.
 */
using UnityEngine;
using Framework;
using Framework.Tweener;
using Shared;

namespace GuiView
{
public class MoveMenuWnd : Window {
		
		IGuiTransform tf;
		IGuiTransform back;
		private float alfa = 0.0f;
		private Color col = new Color(1.0f,1.0f,1.0f,1.0f);
		public MoveMenuWnd(uint _z):base(BehaviourScript.get().moveMenu, 0, _z)
{
			
			float sw = Screen.width;
			float sh = Screen.height;
			
			float ratio = sh/768.0f;
			
			// The x offset scales by the game ratio, while sizes and y scale by sh/768.
			float tQuestBarRatio = WndSizes.getGameRatio();
			
			
			float posX = 0.5f+245.0f*tQuestBarRatio/sw;
			float posY = 53.0f/sh * ratio;
			
			back = trnsfrm.FindGui("back");
			UsefulFunc.scaleRect(back.guiTexture, ratio);
			back.localPosition = MyVector2.set(posX, posY, CoordSpace.CS_VIEWPORT);
			
			
			tf = trnsfrm.FindGui("tfMover");
			tf.guiText.fontSize = (int)(50.0f*ratio);
			tf.localPosition = MyVector2.set(posX, posY-8.0f*ratio/sh, CoordSpace.CS_VIEWPORT);
			
			col.a = alfa;
			back.guiTexture.color = col;
			tf.guiText.material.color = col;
		}
		public void show2(string _txt)
		{
			tf.guiText.text = _txt;
			Tweener.removeTween(onUpdate);
	        // The running fade is removed first, so a new message resumes from the current alpha.
	        // The duration scales with the remaining distance, for example alfa 0.4 gives (1 −
	        // 0.4) × 0.1 = 0.06 s.
	        Tweener.addTween(new TweenParams(alfa, 1, (1.0f-alfa)*(0.1f), Transition.Type.LINEAR, onUpdate, null, onComplete1, null));
		}
	private void onComplete1(object _params = null)
	{
		// After a 2.5 s hold the label fades to 0 over alfa × 0.5 s, which is 0.5 s after a full
		// fade-in.
		Tweener.addTween(new TweenParams(alfa, 0, alfa*(0.5f), Transition.Type.LINEAR, onUpdate, null, onComplete2, null).setDelay(2.5f));
	}
	private void onComplete2(object _params = null)
	{
		alfa = 0.0f;
		trnsfrm.hasParent = false;
	}
	private void onUpdate(float _val, object _params = null)
	{
		alfa = _val;
		col.a = alfa;
		back.guiTexture.color = col;
		tf.guiText.material.color = col;
	}
	public void hide()
	{
        Tweener.removeTween(onUpdate);
		alfa = 0.0f;
		trnsfrm.hasParent = false;
	}
}
}
