/*
 * Announces a game state change. init reuses the singleton instance when there is one and captures
 * the current Game.get() on every call.
 */
using Framework;

namespace Bill.Game
{
public class CmdNGameStateChanged : CmdSingleton<CmdNGameStateChanged>
{
	/** On dispatchCmd. Tell about Chaged Game state.  */
	public Game getGame() { return game; }
	
	///////////////////////////////////////////////////
	
	private Game game;
	
	public static CmdNGameStateChanged init() {
		CmdNGameStateChanged cmd = CmdSingleton<CmdNGameStateChanged>.get() ?? new CmdNGameStateChanged();
		cmd.game = Bill.Game.Game.get();
		return cmd;
	}
	public CmdNGameStateChanged() {}
}}
