/*
 * One parameterless onGUI hook; callers decide when it runs.
 */
namespace Framework
{
	public interface IOnGUI
	{
		void onGUI();
	}
}
