// Stand-in for the Java class com.renvoto.base.BelvoNoService: device misc (toast, rate, URL, app
// directory, package name, language from GAME_LANGUAGE) and the image-file factory, which writes
// blank image files into the app directory and reports them saved.
using System;

namespace JavaSide
{
	public class BelvoNoService
	{
		static readonly BelvoNoService instance = new BelvoNoService();
		public static BelvoNoService getDebug() { return instance; }
		public static BelvoNoService getRelease() { return instance; }

		readonly Misc misc = new Misc();
		readonly ImageFileFactory images = new ImageFileFactory();
		public Misc getMisc() { return misc; }
		public ImageFileFactory getImageFileFactory() { return images; }

		public class Misc
		{
			public void makeToast(string text) { Console.WriteLine("Toast: " + text); }
			public void rateApp() { Console.WriteLine("Rate app: https://play.google.com/store/apps/details?id=" + getPackageName()); }
			public void debugLog(string msg, int color) { Console.Error.WriteLine(msg); }
			public void navigateToUrl(string url) { Console.WriteLine("Open URL: " + url); }
			public string getAppDirectory() { return Java.dataDir; }
			public string getPackageName() { return "com.renvoto.game"; }
			// 1 Russian, 0 any other
			public int getSystemLanguage() { return Java.language == "ru" ? 1 : 0; }
		}

		public class ImageFileFactory
		{
			/// The viewer's photo is kept in the file "viewer"; every other photo in a temporary file per alias.
			public static string fileName(string imageAlias, bool useTemp) { return useTemp ? "tmp_" + imageAlias : imageAlias; }

			public string getSavedImageFileName(string imageId, string imageAlias, int useTemp) { return fileName(imageAlias, useTemp != 0); }
			public void loadImageFromUrl(string imageId, string imageAlias, string url) { Java.savePhoto(imageId, imageAlias); }

			/// Every flag drawable exists; 1 success.
			public int createImageFileFromDrawableResource(string resourceName, string fileName)
			{
				Java.writeBlankImage(Java.dataFile(fileName));
				return 1;
			}
		}
	}
}
