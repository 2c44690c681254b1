/*
 * Carries one quest-state update (state, max, n, pos, mp) to listeners; init reuses the
 * CmdSingleton instance when get returns one and allocates only otherwise, so each call overwrites
 * that object's fields before returning it.
 */
using Framework;

namespace Bill.Game {

	public class CmdNQuestStateChanged : CmdSingleton<CmdNQuestStateChanged> {

		private Rules.QuestInfoType state;
		private int max;
		private int n;
		private string pos;
		private int mp;

		public Rules.QuestInfoType getState() {
			return state;
		}

		public int getMax() {
			return max;
		}

		public int getN() {
			return n;
		}

		public string getPos() {
			return pos;
		}

		public int getMp() {
			return mp;
		}

		public static CmdNQuestStateChanged init(Rules.QuestInfoType _state, int _max, int _n, string _pos, int _mp) {
			CmdNQuestStateChanged cmd = CmdSingleton<CmdNQuestStateChanged>.get() ?? new CmdNQuestStateChanged();
			cmd.state = _state;
			cmd.max = _max;
			cmd.n = _n;
			cmd.pos = _pos;
			cmd.mp = _mp;
			return cmd;
		}
	}
}
