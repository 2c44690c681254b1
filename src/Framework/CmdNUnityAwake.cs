/*
 * Payload-free awake command; init returns the CmdSingleton instance or a new one.
 */
namespace Framework
{
    public class CmdNUnityAwake : CmdSingleton<CmdNUnityAwake>
    {
        public static CmdNUnityAwake init()
        {
            return CmdSingleton<CmdNUnityAwake>.@get() ?? new CmdNUnityAwake();
        }
    }
}
