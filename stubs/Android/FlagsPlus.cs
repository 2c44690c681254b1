// Stand-in for the Java class com.renvoto.flags.FlagsPlus: the country detected for the viewer's
// flag (from the device language) and the flag selector, which shows the viewer's flag and leaves
// it as it is.
using System;

namespace JavaSide
{
	public class FlagsPlus
	{
		static readonly FlagsPlus instance = new FlagsPlus();
		public static FlagsPlus getDebug() { return instance; }
		public static FlagsPlus getRelease() { return instance; }

		public string getAutoDetectedCountry() { return Java.language == "ru" ? "ru" : "us"; }
		public void displayFlagsSelector(string vwrFlag) { Console.WriteLine("Flag selector: " + vwrFlag); }
	}
}
