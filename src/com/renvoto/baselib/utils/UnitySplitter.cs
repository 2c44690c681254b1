/*
 * Parses one delimited argument line into typed out parameters for subclasses. Each readArgs
 * overload splits the line once and calls readArg for positions 0 up to its arity, sharing one
 * success flag; every out value is assigned even on failure, and the call returns false if any
 * position was missing or unconvertible.
 */
using System;

namespace com.renvoto.baselib.utils
{
    public class UnitySplitter
    {
        /// <summary>
        /// Split matches the whole delimiter, spaces included: "a %@# 12" gives "a" and "12", while
        /// "a%@#12" stays one piece.
        /// </summary>
        static string[] delimeters = new string[] { " %@# " };
        protected string[] split(string argsline)
        {
            // A null line yields null, which makes every readArg fail; StringSplitOptions.None
            // keeps empty pieces, so an empty line gives one empty string.
            return (null == argsline) ? null : argsline.Split(delimeters, StringSplitOptions.None);
        }
        /// <summary>
        /// readArgs&lt;int&gt;("5", out n) sets n to 5 and returns true; "5 %@# 6" also returns
        /// true, as extra pieces are ignored.
        /// </summary>
        protected bool readArgs<T1>(string argsline, out T1 arg1)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            return bSuccess;
        }
        /// <summary>
        /// "name %@# 7" gives "name", 7 and true; "name %@# x" gives "name", 0 and false.
        /// </summary>
        protected bool readArgs<T1, T2>(string argsline, out T1 arg1, out T2 arg2)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            return bSuccess;
        }
        protected bool readArgs<T1, T2, T3>(string argsline, out T1 arg1, out T2 arg2, out T3 arg3)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            readArg(_args, 2, ref bSuccess, out arg3);
            return bSuccess;
        }
        protected bool readArgs<T1, T2, T3, T4>(string argsline, out T1 arg1, out T2 arg2, out T3 arg3, out T4 arg4)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            readArg(_args, 2, ref bSuccess, out arg3);
            readArg(_args, 3, ref bSuccess, out arg4);
            return bSuccess;
        }
        protected bool readArgs<T1, T2, T3, T4, T5>(string argsline, out T1 arg1, out T2 arg2, out T3 arg3, out T4 arg4, out T5 arg5)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            readArg(_args, 2, ref bSuccess, out arg3);
            readArg(_args, 3, ref bSuccess, out arg4);
            readArg(_args, 4, ref bSuccess, out arg5);
            return bSuccess;
        }
        protected bool readArgs<T1, T2, T3, T4, T5, T6>(string argsline, out T1 arg1, out T2 arg2, out T3 arg3, out T4 arg4, out T5 arg5, out T6 arg6)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            readArg(_args, 2, ref bSuccess, out arg3);
            readArg(_args, 3, ref bSuccess, out arg4);
            readArg(_args, 4, ref bSuccess, out arg5);
            readArg(_args, 5, ref bSuccess, out arg6);
            return bSuccess;
        }
        protected bool readArgs<T1, T2, T3, T4, T5, T6, T7>(string argsline, out T1 arg1, out T2 arg2, out T3 arg3, out T4 arg4, out T5 arg5, out T6 arg6, out T7 arg7)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            readArg(_args, 2, ref bSuccess, out arg3);
            readArg(_args, 3, ref bSuccess, out arg4);
            readArg(_args, 4, ref bSuccess, out arg5);
            readArg(_args, 5, ref bSuccess, out arg6);
            readArg(_args, 6, ref bSuccess, out arg7);
            return bSuccess;
        }
        protected bool readArgs<T1, T2, T3, T4, T5, T6, T7, T8>(string argsline, out T1 arg1, out T2 arg2, out T3 arg3, out T4 arg4, out T5 arg5, out T6 arg6, out T7 arg7, out T8 arg8)
        {
            string[] _args = split(argsline);
            bool bSuccess = true;
            readArg(_args, 0, ref bSuccess, out arg1);
            readArg(_args, 1, ref bSuccess, out arg2);
            readArg(_args, 2, ref bSuccess, out arg3);
            readArg(_args, 3, ref bSuccess, out arg4);
            readArg(_args, 4, ref bSuccess, out arg5);
            readArg(_args, 5, ref bSuccess, out arg6);
            readArg(_args, 6, ref bSuccess, out arg7);
            readArg(_args, 7, ref bSuccess, out arg8);
            return bSuccess;
        }

        /// <summary>
        /// arg starts at its default so the out is always assigned; bSuccess is only ever lowered,
        /// so one bad position fails the whole call, and any T other than string or int fails.
        /// </summary>
        void readArg<T>(object[] _args, int index0based, ref bool bSuccess, out T arg)
        {
            arg = default(T);
            if (null == _args || index0based >= _args.Length)
                bSuccess = false;
            else if (typeof(T) == typeof(string))
                arg = (T)_args[index0based];
            else if (typeof(T) == typeof(int))
            {
                try
                {
                    // The int is boxed before the cast to T, as a direct int-to-T cast does not
                    // compile; a non-numeric or out-of-range string throws and is caught below.
                    arg = (T)(object)System.Convert.ToInt32(_args[index0based]);
                }
                catch (System.Exception)
                {
                    bSuccess = false;
                }
            }
            else
                bSuccess = false;
        }
    }
}
