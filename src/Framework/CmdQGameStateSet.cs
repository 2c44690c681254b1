/*
 * init reuses get()'s result when non-null, else builds a new command, and sets its state.
 */
namespace Framework {
	public class CmdQGameStateSet : CmdSingleton<CmdQGameStateSet>
	{
		GameState state;
		public GameState getState(){ return state; }
		public static CmdQGameStateSet init(GameState _state)
		{
			CmdQGameStateSet cmd = get () ?? new CmdQGameStateSet();
			cmd.state = _state;
			return cmd;
		}
	}
}
