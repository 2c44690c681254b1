/*
 * Dispatches a command once a 20-unit linear tween finishes; the command travels through the
 * tween's parameter slot into onComplete, and onUpdate does nothing.
 */
using Framework;
using Framework.Tweener;
using System;
using Test;

namespace Game
{
	public class TestDelatedCmd
	{
		public TestDelatedCmd(Cmd _cmd)
		{
			Tweener.addTween(new TweenParams(
				0, 1, 20, Transition.Type.LINEAR, onUpdate, null, onComplete, _cmd
			));
		}

		private void onUpdate(float _val, object _params = null)
		{}

		private void onComplete(object _cmd)
		{
			FW.dispatchCmd(CmdTestText.init("TestDelatedCmd::onComplete "+_cmd, -1));
			FW.dispatchCmd(_cmd as Cmd);
		}
	}
}
