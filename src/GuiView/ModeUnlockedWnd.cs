/*
 * Shows the mode-unlocked popup through the lobby menu queue. ModeUnlockedDesc opens the shared
 * window in showMenu3 and fills it for its mode and level. On the button event it runs the
 * optional OK callback before the completion callback. ModeUnlockedWnd takes its texts from
 * UnlockedDesc and, for levels above 1, animates a multiplier badge into view.
 */
using System;
using Framework;
using Shared;
using Bill.Game;
using Framework.Tweener;
using UnityEngine;

namespace GuiView
{
	public class ModeUnlockedDesc : ILobbyMenuDesc
	{
		private IWndTransform tmode;
	private int mode, lvl;
	private LobbyMenuCallback funcOk;
	private LobbyMenuCallback funcShowComplete;

	public ModeUnlockedDesc(int _mode, int _lvl, LobbyMenuCallback _funcOk)
	{
			lvl = _lvl;
			mode = _mode;
			funcOk = _funcOk;
	}

	public override void showMenu3(LobbyMenuCallback _callFunc)
	{
		funcShowComplete = _callFunc;
		tmode = Window.stage.FindWnd("MenuNewModeUnlocked");
		tmode.hasParent = true;
		ModeUnlockedWnd wtmode = tmode.window as ModeUnlockedWnd;
		wtmode.setMode2(mode, lvl);
		tmode.addEventListener<EventButPressed>(onEventButPressed);
	}
	void onEventButPressed(EventButPressed _e)
	{
		if (funcOk != null) funcOk();
		funcShowComplete();
	}

	/// <summary>
	/// Uses the window found in showMenu3, so showMenu3 must have run first.
	/// </summary>
	public override void destroy()
	{
		tmode.removeEventListener<EventButPressed>(onEventButPressed);
		funcOk = null;
		funcShowComplete = null;
	}
	}

	public class ModeUnlockedWnd : TutorialMenu
	{
		private IGuiTransform mult;
		private float size0X, size0Y;
		private UnityEngine.Color col;
		
		public ModeUnlockedWnd(uint _z)
			: base(_z)
		{
			mult = trnsfrm.FindGui("x2");
			size0X = mult.guiTexture.sizes.x;
			size0Y = mult.guiTexture.sizes.y;
			col = new UnityEngine.Color(1f, 1f, 1f, 0f);
		}

		public void setMode2(int _mode, int _lvl)
		{
			// Stops any badge animation left from an earlier call before the new content is set.
			Framework.Tweener.Tweener.removeTween(onUpdate);

			if (_lvl == 1)
			{
				string title = UnlockedDesc.GetText("mode" + _mode.ToString() + "Title");
				string desc = UnlockedDesc.GetText("mode" + _mode.ToString() + "Desc");
				Texture tex = BehaviourScript.get().ico_mode_big[_mode];
				setMenuContent(title, desc, "OK", tex);
				mult.guiTexture.enabled = false;
			}
			else
			{
				string title = UnlockedDesc.GetText("modeCompleteTitle");
				string desc = UnlockedDesc.GetText("modeCompleteDesc");
				Texture tex = BehaviourScript.get().ico_mode_big[_mode];
				setMenuContent(title, desc, "OK", tex);

				mult.guiTexture.enabled = true;
				// Level 2 picks the first multiplier texture and level 3 the second.
				mult.guiTexture.texture = BehaviourScript.get().ico_mode_mult[_lvl - 2];
				col.a = 0f;
				mult.guiTexture.color = col;
				Framework.Tweener.Tweener.addTween(new TweenParams(0f, 1f, 0.8f, Transition.Type.EASE_IN_SINE, onUpdate).setDelay(0.5f));
			}
		}

		void onUpdate(float _val, object _params = null)
		{
			// The badge shrinks from 6 times its size to 1, turns from 45 degrees to 0 and fades
			// in; at 0.5 it is 3.5 times its size and turned 22.5 degrees.
			float sz = 6 - (_val * 5);
			mult.guiTexture.sizes = MyVector2.set(size0X * sz, size0Y * sz, CoordSpace.CS_SCREEN);
			mult.angleDeg = 45f * (1f - _val);
			col.a = _val;
			mult.guiTexture.color = col;
		}
	}

}
