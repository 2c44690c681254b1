/*
 * Command base that carries an outcome, a success flag plus an error code and text, set in one
 * chained call by init or error.
 */
namespace Framework
{
    public class CmdA : Cmd
    {
        protected bool   result;
        protected int    errCode;
        protected string errdesc;
        public CmdA() {}
        public bool   getResult()    {return result;}
        public int    getErrorCode() {return errCode;}
        /// <summary>
        /// Never returns null; an unset text reads as an empty string.
        /// </summary>
        public string getErrorDesc() {return errdesc == null ? string.Empty: errdesc;}
        /// <summary>
        /// Leaves errCode from any earlier error call unchanged.
        /// </summary>
        public CmdA init (bool _result)  {result = _result;   errdesc = null;   return this;}
        public CmdA error(string _errdesc, int _errCode = -1){result = false; errdesc = _errdesc; errCode = _errCode;  return this;}
    }
}
