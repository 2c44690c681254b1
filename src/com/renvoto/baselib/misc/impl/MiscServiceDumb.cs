/*
 * No-op misc service used off Android: actions do nothing and both getters return an empty string,
 * so paths built on the app directory start at "/".
 */
namespace com.renvoto.baselib.misc.impl
{
	public class MiscServiceDumb : MiscServiceBase, ITorlafenMisc
	{
		public MiscServiceDumb()
		{
		}

		void ITorlafenMisc.debugLog(object _msg, LOG_COLOR color)
		{
		}

		void ITorlafenMisc.makeToast(string text)
		{
		}

		void ITorlafenMisc.rateApp()
		{
		}

	    void ITorlafenMisc.navigateToUrl(string url)
        {
		}
        
        string ITorlafenMisc.getAppDirectory()
        {
            return string.Empty;
        }

		string ITorlafenMisc.getAppUrlInStore()
		{
			return string.Empty;
		}
	}
}
