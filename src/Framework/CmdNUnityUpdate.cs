/*
 * Payload-free update command; init reuses the CmdSingleton instance or creates one.
 */
namespace Framework
{
    public class CmdNUnityUpdate : CmdSingleton<CmdNUnityUpdate>
    {
        public static CmdNUnityUpdate init()
        {
            return CmdSingleton<CmdNUnityUpdate>.@get() ?? new CmdNUnityUpdate();
        }
    }
}
