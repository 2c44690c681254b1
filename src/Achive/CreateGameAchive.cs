/*
 * Turns achievement descriptions into live trackers for one game. createGameAchive first drops any
 * description whose mode, difficulty, location, cue, ball set or table filter does not match the
 * current game. Then create picks a tracker class by rules type, and restrictions on gadget use
 * and shot force are attached before the id is set. The trackers defined here subscribe to rules
 * or controller events in their constructors, keep their own counters and report through
 * increaseProgress, which the attached restrictions can block. Their destroy methods remove what
 * the constructors subscribed.
 */
namespace Achive
{
	/// <summary>
	/// Adds one unit of progress when a game ends, by a win or a loss, if the last reported point
	/// total is at or above needPoints. For example, with needPoints 50 a last STATE_POINTS report
	/// of 60 counts and a report of 40 does not.
	/// </summary>
	public class GamePointsAchive: GameAchive
	{
		private Rules.IGameRules rules;
		/// <summary>
		/// Holds the most recent STATE_POINTS value, not a sum; each report overwrites it.
		/// </summary>
		private int points;
		private int needPoints;

		public GamePointsAchive (Rules.IGameRules _rules, int _needPoints) {
			needPoints = _needPoints;
			rules = _rules;
			rules.addEventListener<Rules.EventQuestInfo>(onEventQuestInfo);
			rules.addEventListener<Rules.EventRulesLoose>(onEventRulesLoose);
			rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);
			points = 0;
		}

		/// <summary>
		/// Every quest info type except STATE_POINTS is ignored.
		/// </summary>
		private void onEventQuestInfo(Rules.EventQuestInfo _ev) {
			if(_ev.type != Rules.QuestInfoType.STATE_POINTS)
				return;
			points = _ev.n;
		}

		private void onEventRulesLoose(Rules.EventRulesLoose _ev) {
			endGame();
		}

		private void onEventRulesWin(Rules.EventRulesWin _ev) {
			endGame();
		}

		/// <summary>
		/// Both end events come here, so a win and a loss are judged by the same threshold, using
		/// whatever total arrived last before the end event.
		/// </summary>
		private void endGame() {
			if(points >= needPoints) {
				increaseProgress(1);
			}
		}

		public override void destroy() {
			rules.removeEventListener<Rules.EventRulesLoose>(onEventRulesLoose);
			rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
			rules.removeEventListener<Rules.EventQuestInfo>(onEventQuestInfo);
			rules = null;
		}
	}

	/// <summary>
	/// Adds one unit each time the point total rises by more than needPoints between two
	/// consecutive STATE_POINTS reports.
	/// </summary>
	public class ShotPointsAchive: GameAchive
	{
		private Rules.IGameRules rules;
		private int points;
		private int needPoints;
		
		public ShotPointsAchive (Rules.IGameRules _rules, int _needPoints) {
			needPoints = _needPoints;
			rules = _rules;
			rules.addEventListener<Rules.EventQuestInfo>(onEventQuestInfo);
			points = 0;
		}

		private void onEventQuestInfo(Rules.EventQuestInfo _ev) {
			if(_ev.type != Rules.QuestInfoType.STATE_POINTS)
				return;
			// The gain is measured against the previous report, and the comparison is strict. With
			// points 10 and needPoints 5, a report of 16 counts (gain 6) and a report of 15 does
			// not (gain 5). points is updated either way, so each gain is judged on its own.
			if(_ev.n - points > needPoints) {
				increaseProgress(1);
			}
			points = _ev.n;
		}
		
		public override void destroy() {
			rules.removeEventListener<Rules.EventQuestInfo>(onEventQuestInfo);
			rules = null;
		}
	}

	/// <summary>
	/// Forwards every change in the reported point total as progress, so when no restriction blocks
	/// a step the summed progress equals the latest total.
	/// </summary>
	public class TotalPointsAchive: GameAchive
	{
		private Rules.IGameRules rules;
		private int points;

		public TotalPointsAchive (Rules.IGameRules _rules) {
			rules = _rules;
			rules.addEventListener<Rules.EventQuestInfo>(onEventQuestInfo);
			points = 0;
		}

		private void onEventQuestInfo(Rules.EventQuestInfo _ev) {
			if(_ev.type != Rules.QuestInfoType.STATE_POINTS)
				return;
			// Passes the difference since the last report: totals of 10 and then 25 add 10 and
			// then 15. A falling total yields a negative amount.
			increaseProgress(_ev.n - points);
			points = _ev.n;
		}

		public override void destroy() {
			rules.removeEventListener<Rules.EventQuestInfo>(onEventQuestInfo);
			rules = null;
		}
	}

	/// <summary>
	/// Passes only if the most recent shot fell in the force band that shootType asks for. The band
	/// is checked again on every shot. Before any shot it reports false, because forceCorrect
	/// starts false.
	/// </summary>
	public class ForceRestriction: IAchiveRestriction
	{
		private Interaction.IController ctrl;
        private int currForceCap;

        AchiveShootType shootType;
		bool forceCorrect;

        public ForceRestriction(Interaction.IController _ctrl, AchiveShootType _shootType, int _currForceCap)
        {
            currForceCap = _currForceCap;
            shootType = _shootType;
			ctrl = _ctrl;
			ctrl.addEventListener<Interaction.EventCtrlShoot>(onShoot);
		}

		private void onShoot(Interaction.EventCtrlShoot _ev) {
			// Each shot starts as passing, and only a matching type with force outside the band
			// clears it, so ACHIVE_SHOOT_NONE or any other type always passes.
			forceCorrect = true;

            // The cap scales a base of 1700 in tenths, computed in float. Cap 5 gives 1700 * 1.5 =
            // 2550, so a strong shot needs at least 2295 and a weak shot at most 1020.
            float maxForce = 1700f * (1f + currForceCap / 10f);

            if (shootType == AchiveShootType.ACHIVE_SHOOT_STRONG && _ev.force < maxForce * 0.9f)
				forceCorrect = false;

			if(shootType == AchiveShootType.ACHIVE_SHOOT_WEAK && _ev.force > maxForce * 0.4f)
				forceCorrect = false;
		}
		
		/// <summary>
		/// Returns the value left by the last shot that was handled.
		/// </summary>
		public override bool checkRestriction() {
			return forceCorrect;
		}
		
		public override void destroy() {
			ctrl.removeEventListener<Interaction.EventCtrlShoot>(onShoot);
			ctrl = null;
		}
	}

	/// <summary>
	/// Passes once the number of gadget activation requests seen since construction reaches
	/// needCount, and keeps passing for later activations.
	/// </summary>
	public class GadgetCountRestriction: IAchiveRestriction
	{
		bool checkPassed;
		int needCount;
		int usedCount;

		public GadgetCountRestriction(int _needCount) {
			needCount = _needCount;
			usedCount = 0;
			checkPassed = false;
			Framework.FW.addCmdListener<Bill.Game.CmdNGadgetActivateRequest>(onGadget);
		}
		
		public override void destroy() {
			Framework.FW.removeCmdListener<Bill.Game.CmdNGadgetActivateRequest>(onGadget);
		}

		private void onGadget(Bill.Game.CmdNGadgetActivateRequest _ev) {
			usedCount++;
			// The flag is set on equality, not >=, but it is never cleared, so needCount 2 passes
			// on the second activation and still passes after the third. The count is incremented
			// before the test, so with needCount 0 or less the two are never equal and the check
			// never passes.
			if(needCount == usedCount)
				checkPassed = true;
		}

		public override bool checkRestriction() {
			return checkPassed;
		}
	}

	/// <summary>
	/// In the default form it passes once needGadget has been requested. With noUse it starts out
	/// passing and fails for good on the first activation of any gadget.
	/// </summary>
	public class GadgetRestriction: IAchiveRestriction
	{
		private Bill.Game.GADGET_ID needGadget;
		bool noUse;
		bool checkPassed;
		
		public GadgetRestriction(Bill.Game.GADGET_ID _gadgetId, bool _noUse = false) {
			needGadget = _gadgetId;
			noUse = _noUse;
			checkPassed = noUse ? true : false;
			Framework.FW.addCmdListener<Bill.Game.CmdNGadgetActivateRequest>(onGadget);
		}
		
		public override void destroy() {
			Framework.FW.removeCmdListener<Bill.Game.CmdNGadgetActivateRequest>(onGadget);
		}
		
		private void onGadget(Bill.Game.CmdNGadgetActivateRequest _ev) {
			// With noUse the gadget id is not compared, so any activation clears the flag; neither
			// branch ever resets it.
			if(noUse)
				checkPassed = false;
			else if(_ev.getGadgetID() == needGadget) 
				checkPassed = true;
		}
		
		public override bool checkRestriction() {
			return checkPassed;
		}
	}

	/// <summary>
	/// Base restriction that always passes and has nothing to release; every subclass here
	/// overrides both virtual members.
	/// </summary>
	public class IAchiveRestriction
	{
		public IAchiveRestriction() {}
		public virtual bool checkRestriction() { return true; }
		public virtual void destroy() {}
	}

	/// <summary>
	/// Counts balls pocketed over consecutive successful, foul-free shots, and grants one unit each
	/// time the run reaches needSeriesLength, then starts over.
	/// </summary>
	public class BallSeriesAchive: GameAchive
	{
		private Rules.IGameRules rules;
		int seriesLength;
		int needSeriesLength;
		
		public BallSeriesAchive (Rules.IGameRules _rules, int _needLength) {
			rules = _rules;
			rules.addEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			seriesLength = 0;
			needSeriesLength = _needLength;
		}

		private void onEventRulesSuccess(Rules.EventRulesSuccess _ev) {
			// A shot with no success or with a foul ends the run. With a need of 3, shots that
			// pocket 1 ball and then 2 reach 3 and count once. A foul between them would reset the
			// run to 0, and the second shot would leave it at 2.
			if(_ev.successState <= 0 || _ev.foulState >= 1) {
				seriesLength = 0;
				return;
			}
			seriesLength += _ev.successBalls.Count;
			if(seriesLength >= needSeriesLength) {
				increaseProgress(1);
				// Extra balls are dropped: a run of 2 followed by a 3-ball shot reaches 5, counts
				// once and restarts at 0.
				seriesLength = 0;
			}
		}
		
		public override void destroy() {
			rules.removeEventListener<Rules.EventRulesSuccess>(onEventRulesSuccess);
			rules = null;
		}
	}

	/// <summary>
	/// Counts a win only if fewer than _maxSeries next-player events were seen during the game;
	/// each event uses up one of the allowed turns.
	/// </summary>
	public class GameSeriesAchive: GameAchive
	{
		private Rules.IGameRules rules;
		int lastSeries;

		public GameSeriesAchive (Rules.IGameRules _rules, int _maxSeries) {
			lastSeries = _maxSeries;
			rules = _rules;
			rules.addEventListener<Rules.EventRulesNextPlayer>(onEventRulesNextPlayer);
			rules.addEventListener<Rules.EventRulesWin>(onEventRulesWin);
		}

		private void onEventRulesNextPlayer(Rules.EventRulesNextPlayer _ev) {
			// With _maxSeries 2, one turn change leaves 1 and a later win counts; two changes
			// leave 0 and the win does not count.
			lastSeries--;
		}
		
		private void onEventRulesWin(Rules.EventRulesWin _ev) {
			if(lastSeries > 0) {
				increaseProgress(1);
			}
		}

		public override void destroy() {
			rules.removeEventListener<Rules.EventRulesNextPlayer>(onEventRulesNextPlayer);
			rules.removeEventListener<Rules.EventRulesWin>(onEventRulesWin);
			rules = null;
		}
	}

	/// <summary>
	/// Counts every shot whose force fits shootType. A value of 1 needs at least 90% of the capped
	/// maximum and 2 allows at most 40%; any other value counts every shot.
	/// </summary>
	public class ShootAchive: GameAchive
	{
		private Interaction.IController ctrl;
        private int currForceCap;
		private int shootType;

        public ShootAchive(Interaction.IController _ctrl, int _shootType, int _currForceCap)
        {
            currForceCap = _currForceCap;
            shootType = _shootType;
            ctrl = _ctrl;
            ctrl.addEventListener<Interaction.EventCtrlShoot>(onShoot);
		}

		private void onShoot(Interaction.EventCtrlShoot _ev) {
			// Uses the same scale as ForceRestriction. Cap 0 gives a maximum of 1700, so type 1
			// needs 1530 or more and type 2 needs 680 or less.
			float maxForce = 1700f * (1f + currForceCap / 10f);

            if (shootType == 1 && _ev.force < maxForce * 0.9f)
				return;

			if(shootType == 2 && _ev.force > maxForce * 0.4f)
				return;

			increaseProgress(1);
		}

		public override void destroy() {
			ctrl.removeEventListener<Interaction.EventCtrlShoot>(onShoot);
			ctrl = null;
		}
	}
	
	/// <summary>
	/// Counts each shot with a non-zero dx or dy. Because the absolute values are summed, either
	/// sign counts; only a shot with both at exactly zero is skipped.
	/// </summary>
	public class ShootSpinAchive: GameAchive
	{
		private Interaction.IController ctrl;
		
		public ShootSpinAchive(Interaction.IController _ctrl) {
			ctrl = _ctrl;
			ctrl.addEventListener<Interaction.EventCtrlShoot>(onShoot);
		}
		
		private void onShoot(Interaction.EventCtrlShoot _ev) {
			bool ballSpin = UnityEngine.Mathf.Abs(_ev.dx) + UnityEngine.Mathf.Abs(_ev.dy) > 0.0f;
			if(ballSpin)
				increaseProgress(1);
		}
		
		public override void destroy() {
			ctrl.removeEventListener<Interaction.EventCtrlShoot>(onShoot);
			ctrl = null;
		}
	}

	public class CreateGameAchive
	{
		public CreateGameAchive ()
		{
		}

        /// <summary>
        /// Returns null when the description does not apply to this game. Each filter field set to
        /// -1 matches anything, so a description with modeId 3 and every other filter at -1 yields
        /// a tracker only in mode 3. Most trackers get _rules, while the win and opponent-ball
        /// trackers get _containerRules.
        /// </summary>
        static public GameAchive createGameAchive(int _achiveId, AchiveDesc _desc, int _currLocId, int _currModeID, int _currModeComplex, int _cashReward, int _currCueID, int _currTableID, int _currBallsID, int _corrForceProp, Phys.PhysWorld _phys, Rules.IGameRules _rules, Interaction.IController _ctrl, Rules.IGameRules _containerRules)
        {
            GameAchive achive = null;
			if(_desc.modeId != -1 && _desc.modeId != _currModeID)
				return achive;
			if(_desc.complex != -1 && _desc.complex != _currModeComplex)
				return achive;
			if(_desc.locId != -1 && _desc.locId != _currLocId)
				return achive;

            if (_desc.cueId != -1 && _desc.cueId != _currCueID)
                return achive;
            if (_desc.ballsId != -1 && _desc.ballsId != _currBallsID)
                return achive;
            if (_desc.tableId != -1 && _desc.tableId != _currTableID)
                return achive;

            // create returns null for a rules type it does not map, and that description is then
            // skipped.
            achive = create(_desc.rulesId, 
			                _desc.rulesParam1,
			                _desc.rulesParam2,
			                _phys, _rules, 
			                _ctrl, 
			                _cashReward, 
			                _corrForceProp,
			                _containerRules);
			if(achive == null)
				return achive;
			// Restrictions are attached only after a tracker exists, and each subscribes when it
			// is constructed, so a skipped description leaves no restriction listeners behind.
			if(_desc.needGadgetLine) 
				achive.addRestriction(new GadgetRestriction(Bill.Game.GADGET_ID.GUIDELINE));
			if(_desc.needGadgetSpin) 
				achive.addRestriction(new GadgetRestriction(Bill.Game.GADGET_ID.SPIN));
			if(_desc.needGadgetSuper) 
				achive.addRestriction(new GadgetRestriction(Bill.Game.GADGET_ID.SUPER));
			if(_desc.needGadgetTime) 
				achive.addRestriction(new GadgetRestriction(Bill.Game.GADGET_ID.PREDICTOR));
			// This flag uses the noUse form, which ignores the gadget id, so any gadget activation
			// blocks the achievement.
			if(_desc.needGadgetNot) 
				achive.addRestriction(new GadgetRestriction(Bill.Game.GADGET_ID.SUPER, true));
			if(_desc.needGadgetTwo) 
				achive.addRestriction(new GadgetCountRestriction(2));
			// Receives the same force cap as ShootAchive, so both measure against the same
			// maximum.
			if(_desc.shootForce != AchiveShootType.ACHIVE_SHOOT_NONE)
                achive.addRestriction(new ForceRestriction(_ctrl, _desc.shootForce, _corrForceProp));
			// increaseProgress sends achiveId with each report, so the id has to be set before the
			// game raises any events.
			achive.setAchiveId(_achiveId);
			return achive;

        }
		
        /// <summary>
        /// Maps a rules type to a tracker class. Depending on the branch, rulesParam1 is a
        /// threshold, a length, a pocket type or a shot type; no branch reads rulesParam2.
        /// </summary>
        static GameAchive create(AchiveRulesType _rulesId, 
			                      int rulesParam1, int rulesParam2, Phys.PhysWorld _phys, Rules.IGameRules _rules, Interaction.IController _ctrl, int _cashReward, int _currForceProp, Rules.IGameRules _containerRules)
        {
            GameAchive achive = null;

            if (_rulesId == AchiveRulesType.ACHIVE_SIMPLE_INSIDE)
            {
                // A corner pocket type selects the pocket-specific tracker with true and a side
                // pocket type with false; any other value falls back to the plain pocketing
                // tracker.
                if (rulesParam1 == (int)BallPocketType.POCKET_CORNER)
                    return new BallPartPocketAchive(_rules, true);
                else if (rulesParam1 == (int)BallPocketType.POCKET_SIDE)
                    return new BallPartPocketAchive(_rules, false);
                else
                    return new BallInsideAchive(_rules);
            }

			if(_rulesId == AchiveRulesType.ACHIVE_BALL_SPIN)
				return new BallSpinAchive(_rules, _ctrl);  
			if(_rulesId == AchiveRulesType.ACHIVE_WALL_INSIDE)
				return new BallWallAchive(_phys, _rules, 1);
			if(_rulesId == AchiveRulesType.ACHIVE_WALL2_INSIDE)
				return new BallWallAchive(_phys, _rules, 2);
			if(_rulesId == AchiveRulesType.ACHIVE_DOUBLE_INSIDE)
				return new BallDoubleAchive(_rules, 2, false);
			if(_rulesId == AchiveRulesType.ACHIVE_DOUBLE2_INSIDE)
				return new BallDoubleAchive(_rules, 2, true);
			if(_rulesId == AchiveRulesType.ACHIVE_TRIPLE_INSIDE)
				return new BallDoubleAchive(_rules, 3, false);
			if(_rulesId == AchiveRulesType.ACHIVE_SHOOT_SIMPLE)
				return new ShootAchive(_ctrl, rulesParam1, _currForceProp);
			if(_rulesId == AchiveRulesType.ACHIVE_SHOOT_SPIN)
				return new ShootSpinAchive(_ctrl);
			// The win tracker listens on _containerRules rather than _rules, and so does the
			// opponent-ball tracker below.
			if(_rulesId == AchiveRulesType.ACHIVE_WIN)
				return new GameWinAchive(_containerRules);
			if(_rulesId == AchiveRulesType.ACHIVE_PLAY)
				return new GamePlayAchive(_rules);
			if(_rulesId == AchiveRulesType.ACHIVE_CASH)
				return new GameCashAchive(_rules, _cashReward);
			if(_rulesId == AchiveRulesType.ACHIVE_CASH_BONUS)
				return new GameCashBonusAchive(_rules, _cashReward);
			if(_rulesId == AchiveRulesType.ACHIVE_POINTS)
				return new TotalPointsAchive(_rules);
			if(_rulesId == AchiveRulesType.ACHIVE_POINTS_GAME)
				return new GamePointsAchive(_rules, rulesParam1);
			if(_rulesId == AchiveRulesType.ACHIVE_POINTS_SHOT)
				return new ShotPointsAchive(_rules, rulesParam1);
			if(_rulesId == AchiveRulesType.ACHIVE_SERIES_SHOT)
				return new BallSeriesAchive(_rules, rulesParam1);
			if(_rulesId == AchiveRulesType.ACHIVE_ONE_SERIES_WIN)
				return new GameSeriesAchive(_rules, rulesParam1);
			if(_rulesId == AchiveRulesType.ACHIVE_BALL_OTHER_INSIDE)
				return new BallOtherBallAchive(_phys, _rules);
			if(_rulesId == AchiveRulesType.ACHIVE_GADGET_USE)
				return new GadgetUseAchive();	
			if(_rulesId == AchiveRulesType.ACHIVE_WHITE_INSIDE)
				return new BallWhiteAchive(_phys, _rules);
			if(_rulesId == AchiveRulesType.ACHIVE_STRIPE_INSIDE)
				return new BallTypeAchive(_phys, _rules, Rules.BallType.BALL_STRIPE);
			if(_rulesId == AchiveRulesType.ACHIVE_BALL_ODDS)
				return new BallsOddsAchive(_rules, rulesParam1);
			if(_rulesId == AchiveRulesType.ACHIVE_OPPONENT_BALL)
				return new OpponentBallAchive(_ctrl, _phys, _containerRules);

			// Reached only for a type with no branch above, where achive is still null.
			return achive;
        }
	}
}
