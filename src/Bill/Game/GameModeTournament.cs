using Framework;

namespace Bill.Game
{
	/// <summary>
	/// The tournament mode (mode 2) opens once a week: a completed game closes it till the next
	/// weekly start, unless entry is bought with CmdBuyTourAccessQ (BillingGame takes the price).
	/// </summary>
	public class GameModeTournament
	{
		private const long WEEK_SECS = 604800;
		// weeks are counted from the epoch of the weekly tops (Tour.impl.MyTour.getTopIndexByStamp)
		private const long STAMP0 = 1387572723L;

		private static readonly string PREF_PLAYED_WEEK = "tw" + Config.getValue<string>("PLAYER_PREFS_MODE_PROGRESS");
		private static long playedWeek;

		public static void init()
		{
			playedWeek = Store.get().getLong(PREF_PLAYED_WEEK, -1);

			FW.addCmdListener<CmdGameModeEndNot>(onCmdGameModeEndNot);
			FW.addCmdListener<CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
		}

		/// <summary>
		/// 0 while this week's game is not played yet, else the seconds till the next weekly start.
		/// </summary>
		public static uint updateSecsLeftTillStart()
		{
			long now = Util.getNowStamp();
			long week = (now - STAMP0) / WEEK_SECS;
			if (week > playedWeek) return 0;
			return (uint)(STAMP0 + (week + 1) * WEEK_SECS - now);
		}

		private static void onCmdGameModeEndNot(CmdGameModeEndNot _cmd)
		{
			if (_cmd.getStatus() != CmdGameModeEndNot.STATUS.COMPLETED || _cmd.getMode().getID() != GameMode.ID_TOURNAMENT) return;

			playedWeek = (Util.getNowStamp() - STAMP0) / WEEK_SECS;
			Store.get().setLong(PREF_PLAYED_WEEK, playedWeek);
		}

		/// <summary>
		/// Paid: the entry is announced. Error 1 opens the currency offer with the lacking pot.
		/// </summary>
		private static void onCmdBuy4GameCurrencyA(CmdBuy4GameCurrencyA _cmd)
		{
			if (!(_cmd.getItemId() is CmdBuyTourAccessQ)) return;

			if (_cmd.getResult())
			{
				FW.dispatchCmd(CmdBuyTourAccessA.init());
			}
			else if (_cmd.getErrorCode() == 1)
			{
				IWndTransform tr = Window.stage.FindWnd("moneyBuy");
				tr.hasParent = true;
				(tr.window as GuiView.WndMoneyBuy).setParams(_cmd.getErrPotLacking(), CmdBuyTourAccessQ.PRICE.getValue());
			}
		}
	}
}
