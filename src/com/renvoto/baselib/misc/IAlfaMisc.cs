/*
 * Language and log level enums plus platform helpers for toasts, logging, rating, URLs and app
 * paths.
 */
namespace com.renvoto.baselib.misc
{
	public enum INTERFACE_LANGUAGE
	{
		ENGLISH,
		RUSSIAN
	}
	public enum LOG_COLOR
	{
		DEBUG,
		WARNING,
		ERROR
	}
	public interface ITorlafenMisc
	{
		INTERFACE_LANGUAGE getInterfaceLanguage();
		void makeToast(string text);
		/// <summary>
		/// color defaults to LOG_COLOR.DEBUG, so a call with only a message logs at that level.
		/// </summary>
		void debugLog(object _msg, LOG_COLOR color = LOG_COLOR.DEBUG);
		void rateApp();
		void navigateToUrl(string url);
		string getAppDirectory();
		string getAppUrlInStore();
	}
}
