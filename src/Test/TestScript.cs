/*
 * A debug overlay shows the last 30 lines sent through the test text command, with the newest at
 * the bottom, and is enabled only in debug builds. CmdTestText.init reuses the existing singleton
 * command if there is one and sets its text and position.
 */
using Shared;
using Framework;

namespace Test
{
	public class TestText : Window
	{
		private const int num = 30;
		private IGuiText tf;
		private string[] strArr = new string[num];

		public TestText(uint _z)
			: base(0, _z)
		{
			FW.addCmdListener<CmdTestText>(onCmdTestText);

			IGuiTransform tr = trnsfrm.FindGui("TestText");
			tf = tr.guiText;
			tf.fontSize = (int)(20f * GuiView.WndSizes.getGameRatio());
			tf.material.color = new UnityEngine.Color(1f, 1f, 1f);
			tr.localPosition = MyVector2.set(0.2f, 1f, CoordSpace.CS_VIEWPORT);
			for (int i = 0; i < num; i++)
			{
				strArr[i] = "-";
			}
			tf.enabled = UnityEngine.Debug.isDebugBuild;
		}

		private void onCmdTestText(CmdTestText _cmd)
		{
			// Drops the oldest line by moving each line up one slot before the newest goes last.
			for (int i = 0; i < 29; i++)
			{
				strArr[i] = strArr[i + 1];
			}
			strArr[29] = _cmd.text;
			string str = string.Empty;
			for (int i = 0; i < num; i++)
			{
				str += strArr[i] + "\n";
			}
			tf.text = str;
		}
	}

	public class CmdTestText : CmdSingleton<CmdTestText>
	{
		public string text;
		public int pos;

		public CmdTestText()
		{
		}

		public static CmdTestText init(string _text, int _pos = -1)
		{
			CmdTestText tt = CmdSingleton<CmdTestText>.get() ?? new CmdTestText();
			tt.text = _text;
			tt.pos = _pos;
			return tt;
		}
	}
}
