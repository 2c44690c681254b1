/*
 * Payload-free GUI command; init reuses the CmdSingleton instance or creates one.
 */
namespace Framework
{
	public class CmdNUnityGUI : CmdSingleton<CmdNUnityGUI>
	{
        public static CmdNUnityGUI init()
        {
            return CmdSingleton<CmdNUnityGUI>.@get() ?? new CmdNUnityGUI();
        }
	}
}
