/*
 * Connects LeadCash0 and LeadTourId so that each cash update during a known tour is stored and
 * submitted to the tour as cash gained since that tour's baseline.
 */
using Framework;
using Bill.Game;


namespace Game
{
	public class MyTour
	{
		private LeadCash0		leadCash0;
		private LeadTourId		leadTourId;





		public MyTour()
		{
			leadCash0 = new LeadCash0();
			leadTourId = new LeadTourId(onTourInd);

			FW.addCmdListener<CmdCurrencyCash>(onCmdCurrencyCash);
		}
		
		
		public void onTourInd(int _tourInd)
		{
			leadCash0.setTourIndex((int)_tourInd);
		}


		private void onCmdCurrencyCash(CmdCurrencyCash _cmd)
		{
			if (-1 != leadTourId.getTourId())
			{
				leadCash0.submitCash(_cmd.getValue());
				// Submits the gain over the baseline: cash 1500 with a baseline of 1000 submits
				// 500.
				Bill.Game.Tour.TourInstance.get().submit(leadTourId.getTourId(), _cmd.getValue() - leadCash0.getCash0());
			}
		}
	}
}
