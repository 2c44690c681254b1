using System;

namespace Framework.codecs
{
    /// <summary>
    /// Converts string, int and long values to strings and parses them back.
    /// </summary>
    public interface IStringConverter
    {
        string toString(string val);
        string toString(int val);
        string toString(long val);

        /// <summary>
        /// The overload is chosen by the default's type: passing 0 selects the int version, 0L the
        /// long one, and a string the string one.
        /// </summary>
        string fromString(String str, string defaultValue);
        int fromString(String str, int defaultValue);
        long fromString(String str, long defaultValue);
    }
}
