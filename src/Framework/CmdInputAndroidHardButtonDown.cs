/*
 * Carries a hardware-button press as a command object; init fills in which button it was.
 */
namespace Framework
{
    public class CmdInputAndroidHardButtonDown : CmdSingleton<CmdInputAndroidHardButtonDown>
    {
        public enum BUTTON_ID
        {
            BACK_BUTTON = 1,
        }

        public CmdInputAndroidHardButtonDown() { }

        public BUTTON_ID getButID() { return this.butID; }


        /// <summary>
        /// When CmdSingleton returns an instance, that same object gets the new butID and is
        /// returned.
        /// </summary>
        public static CmdInputAndroidHardButtonDown init(BUTTON_ID _butID)
        {
            CmdInputAndroidHardButtonDown cmd = CmdSingleton<CmdInputAndroidHardButtonDown>.@get() ?? new CmdInputAndroidHardButtonDown();
            cmd.butID = _butID;
            return cmd;
        }


        private BUTTON_ID butID;
    }
}
