/*
 * Payload-free post-render command; init returns the CmdSingleton instance, or a new one if none.
 */
namespace Framework
{
    public class CmdNUnityPostRender : CmdSingleton<CmdNUnityPostRender>
    {
        public static CmdNUnityPostRender init()
        {
            return CmdSingleton<CmdNUnityPostRender>.@get() ?? new CmdNUnityPostRender();
        }
    }
}
