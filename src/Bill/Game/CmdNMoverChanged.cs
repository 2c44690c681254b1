/*
 * Carries two flags to command listeners: a viewer-move flag and a foul flag. init reuses the
 * CmdSingleton instance when get() returns one, and otherwise creates it.
 */
using Framework;

namespace Bill.Game
{
	public class CmdNMoverChanged : CmdSingleton<CmdNMoverChanged>
	{
		private bool isVwrMove;
		private bool foul;
		
		public CmdNMoverChanged(){}
		
		public static CmdNMoverChanged init(bool _isVwrMove, bool _foul)
		{
			CmdNMoverChanged res = CmdSingleton<CmdNMoverChanged>.get()?? new CmdNMoverChanged();
			res.isVwrMove = _isVwrMove;
			res.foul = _foul;
			return res;
		}
		
		public bool getIsVwrMove(){ return this.isVwrMove;}
		public bool getIsVwrFoul(){ return this.foul;}
	}
}
