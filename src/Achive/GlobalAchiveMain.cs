/*
 * Builds the global achievement set from GlobalAchivesDesc and wraps each descriptor in an
 * AchiveBase whose id is its index plus 1000. For the rule types CreateGlobalAchive supports, it
 * also builds a GameAchive tracker that listens for successful purchase commands and raises its
 * own progress. Progress events from each AchiveBase go to the Gameplus achievement service with
 * the 1000 offset removed. The AchiveBase list is also added to any CmdCurrentAchivements command
 * that is dispatched.
 */
using Bill.Game;
using Framework;
using System.Collections.Generic;

namespace Achive
{
	public class GlobalAchivesDesc : LocAchives
	{
		public GlobalAchivesDesc() : base()
		{
			achiveDescs[0] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SIMPLE_INSIDE, 100, 12, -1, -1).setGlobalType(AchiveGlobalType.ACHIVE_GLOBAL_GAME);
			achiveDescs[1] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_WIN, 10, 10, -1, -1).setGlobalType(AchiveGlobalType.ACHIVE_GLOBAL_GAME);
			achiveDescs[2] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_CASH, 10000, 16, -1, -1).setGlobalType(AchiveGlobalType.ACHIVE_GLOBAL_GAME);
			// Spend-currency and buy-prop are the only rule types CreateGlobalAchive.create turns
			// into trackers, so the three entries above get an AchiveBase but no GameAchive.
			achiveDescs[3] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_SPEND_CURRENCY, 50, 0, 1, -1).setGlobalType(AchiveGlobalType.ACHIVE_GLOBAL_ONLY);
			achiveDescs[4] = new AchiveDesc().initRules(AchiveRulesType.ACHIVE_BUY_PROP, 3, 0, 0, -1).setGlobalType(AchiveGlobalType.ACHIVE_GLOBAL_ONLY);
		}
		
		/// <summary>
		/// Upper bound of GlobalAchiveMain's constructor loop, so every slot filled in the
		/// constructor above gets an AchiveBase.
		/// </summary>
		public int getAchiveCount() {
			return achiveDescs.Count;
		}
	}
	
	
	public class GlobalAchiveMain
	{
		private List<AchiveBase> achives = new List<AchiveBase>();
		private GlobalAchivesDesc globalLoc = new GlobalAchivesDesc();
		private List<GameAchive> gameAchives = new List<GameAchive>();
		

		public GlobalAchiveMain()
		{
			for (int i=0; i<globalLoc.getAchiveCount(); i++)
			{
				AchiveDesc achiveDesc = globalLoc.getAchiveDesc(i);
				// Local ids are the index plus 1000: descriptor 2 becomes 1002, and
				// onEventAchiveProgress turns it back into 2 for the service.
				AchiveBase achive = new AchiveBase(i + 1000, achiveDesc, 0);
				achive.addEventListener<EventAchiveProgress>(onEventAchiveProgress);
				achives.Add(achive);
			}
			
			// Second pass over the finished list; trackers reuse each AchiveBase's id and
			// descriptor, and a null result means the rule type has no tracker.
			foreach(AchiveBase achive in achives)
			{
				GameAchive gameAchive = CreateGlobalAchive.createGameAchive(achive.getId(), achive.getDesc());
				if (gameAchive != null) {
					gameAchives.Add(gameAchive);
				}
			}

			FW.addCmdListener<CmdCurrentAchivements>(onCmdCurrentAchivements);
		}
		
		
		private void onCmdCurrentAchivements(CmdCurrentAchivements cmd)
		{
			cmd.addAchives(achives);
		}
		
		
		private void onEventAchiveProgress(EventAchiveProgress _ev)
		{
			// Progress is forwarded only when auth exists, the user is signed in and the
			// achievement service exists; otherwise the increment is dropped and not queued.
			if (Gameplus.getAuth () != null && Gameplus.getAuth().isSignedIn() && Gameplus.getAchievement() != null)
				Gameplus.getAchievement().incrementAchievement(_ev.achiveId - 1000, _ev.dPrg);
		}
	}
	
	
	public class BuyPropAchive : GameAchive
	{
		public BuyPropAchive(GamePropertyType _propType, int _needPropsCount)
		{
			propType = _propType;
			
			// The listener is added in the constructor, so the tracker counts purchases from the
			// moment CreateGlobalAchive builds it.
			FW.addCmdListener<CmdPropertyBuyed>(onCmdPropertyBuyed);
		}


		private void onCmdPropertyBuyed(CmdPropertyBuyed _cmd)
		{
			// Purchases that did not succeed add no progress.
			if (!_cmd.getResult()) {
				return;
			}
			
			if (_cmd.getProperty().getType() == propType) {
				// Each successful purchase of the tracked property type adds exactly 1, whatever
				// the price.
				increaseProgress(1);
			}
		}



		private GamePropertyType	propType;
	}
	
	public class CreateGlobalAchive
	{
		public CreateGlobalAchive()
		{}
	
		public static GameAchive createGameAchive(int _achiveId, AchiveDesc _desc)
		{
			// Returns null for rule types with no tracker, and the id is set only on a real
			// tracker.
			GameAchive gameAchive = create(_desc.rulesId, _desc.prgMax, _desc.rulesParam1);
			if (gameAchive != null)
				gameAchive.setAchiveId(_achiveId);
			
			return gameAchive;
		}
		
		private static GameAchive create(AchiveRulesType _rulesId, int _prgMax, int _rulesParam1)
		{
			GameAchive gameAchive = null;
			
			if(_rulesId == AchiveRulesType.ACHIVE_SPEND_CURRENCY)
			{
				// The integer rule parameter is cast straight to the enum, so the descriptor must
				// hold a valid GameCurrency or GamePropertyType value.
				return new SpendCurrencyAchive ((GameCurrency)_rulesParam1);
			}
			
			if(_rulesId == AchiveRulesType.ACHIVE_BUY_PROP)
			{
				return new BuyPropAchive ((GamePropertyType)_rulesParam1, _prgMax);
			}
			
			return gameAchive;
		}
	}
	
	public class SpendCurrencyAchive : GameAchive
	{
		public SpendCurrencyAchive(GameCurrency _currency)
		{
			currency = _currency;
			
			FW.addCmdListener<CmdBuy4GameCurrencyA>(onCmdBuy4GameCurrencyA);
		}
		
		
		private void onCmdBuy4GameCurrencyA(CmdBuy4GameCurrencyA _cmd)
		{
			if (!_cmd.getResult()) {
				return;
			}
			
			spend(_cmd.getPrice ());
		}
		
		private void spend(GamePrice _price)
		{
			// Only prices in the tracked currency count, and progress grows by the price value:
			// paying 30 in that currency adds 30.
			if (_price.getCurrency() == currency)
			{
				increaseProgress(_price.getValue ());
			}
		}

		
		
		private GameCurrency currency;
	}
}
