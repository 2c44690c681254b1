/*
 * Payload-free quit command; init returns the existing CmdSingleton instance or makes a new one.
 */
namespace Framework
{
    public class CmdNUnityApplicationQuit : CmdSingleton<CmdNUnityApplicationQuit>
    {
        public static CmdNUnityApplicationQuit init()
        {
            return CmdSingleton<CmdNUnityApplicationQuit>.@get() ?? new CmdNUnityApplicationQuit();
        }
    }
}
