/*
 * Calls a callback once after a delay in seconds, counted down by frame time on each
 * CmdNUnityUpdate, then unregisters itself; calling destroy before it fires cancels the call.
 */
using Framework;
namespace Shared
{
	public class DelayedCall
	{
		public delegate void Callback();
		private DelayedCall.Callback func;
		private float timeDelay;
		public DelayedCall(DelayedCall.Callback _func, float _timeDelay)
		{
			this.func = _func;
			this.timeDelay = _timeDelay;
			FW.addCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
		}
		private void onUpdate(Framework.CmdNUnityUpdate _cmd)
		{
			this.timeDelay -= UnityEngine.Time.deltaTime;
			if (this.timeDelay <= 0f)
			{
				this.func();
				this.destroy();
			}
		}
		public void destroy()
		{
			FW.removeCmdListener<Framework.CmdNUnityUpdate>(onUpdate);
			this.func = null;
		}
	}
}
