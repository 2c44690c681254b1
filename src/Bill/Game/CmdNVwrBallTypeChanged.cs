/*
 * Carries the viewer's new ball type to listeners, with init reusing the CmdSingleton instance
 * when one exists and overwriting its single field.
 */
using Framework;

namespace Bill.Game {

	public class CmdNVwrBallTypeChanged : CmdSingleton<CmdNVwrBallTypeChanged> {

		private BallType type;

		public BallType getBallType() {
			return type;
		}

		public static CmdNVwrBallTypeChanged init(BallType _type) {
			CmdNVwrBallTypeChanged cmd = CmdSingleton<CmdNVwrBallTypeChanged>.get() ?? new CmdNVwrBallTypeChanged();
			cmd.type = _type;
			return cmd;
		}
	}
}
