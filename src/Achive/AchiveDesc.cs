/*
 * Describes one achievement's rule and conditions through chained init calls, each of which sets a
 * field and returns the same instance. initRules sets the goal, the title and the rule parameters.
 * The other calls add restrictions by mode, location, complexity, cue, table, balls, required
 * gadgets, shot force and global type. Integer restrictions stay at -1 and gadget flags stay false
 * unless an init call sets them.
 */
using Framework;

namespace Achive
{
	public class AchiveDesc
	{
		/* Rules from AchiveRulesType */
		public AchiveRulesType rulesId;
		
		public int rulesParam1;
		public int rulesParam2;
		
		/** progress max */
		public int prgMax;
		
		/** no default */
		public int titleId;
		
		
		/// <summary>
		/// The value -1 marks the mode, location and complexity restrictions as unset until the
		/// matching init call runs.
		/// </summary>
		public int modeId = -1;
		public int locId = -1;
		public int complex = -1;
		
		public bool needGadgetSpin;
		public bool needGadgetTime;
		public bool needGadgetSuper;
		public bool needGadgetLine;
		public bool needGadgetNot;
		public bool needGadgetTwo;
		
		public AchiveShootType shootForce;
		public AchiveGlobalType achiveGlobal;
		
		public int cueId = -1;
		public int tableId = -1;
		public int ballsId = -1;
		
		
		/**
		 * @see AchiveRulesType
		 * @see #prgMax
		 */
		public AchiveDesc initRules(AchiveRulesType _rulesId, int _prgMax, int _titleId, int _rulesParam1 = -1, int _rulesParam2=-1)
		{
			prgMax      = _prgMax;
			titleId     = _titleId;
			
			rulesId     = _rulesId;
			// Both rule parameters default to -1 when omitted, as in initRules(ACHIVE_WIN, 3, 10).
			rulesParam1 = _rulesParam1;
			rulesParam2 = _rulesParam2;
			
			return this;
		}
		public AchiveDesc initMode(int _modeId)
		{
			modeId = _modeId;
			return this;
		}
		public AchiveDesc initComplex(int _complex)
		{
			complex = _complex;
			return this;
		}
		public AchiveDesc initLocation(int _locId)
		{
			locId = _locId;
			return this;
		}
		public AchiveDesc initPropCue(int _cueId)
		{
			cueId = _cueId;
			// initPropCue also overwrites rulesParam1 with the cue id, so calling it after
			// initRules replaces any rule parameter given there. Calling initRules afterwards
			// resets rulesParam1 to initRules' own argument.
			rulesParam1 = _cueId;
			return this;
		}
		public AchiveDesc initPropTable(int _tableId)
		{
			tableId = _tableId;
			return this;
		}
		public AchiveDesc initPropBalls(int _ballsId)
		{
			ballsId = _ballsId;
			return this;
		}
		public AchiveDesc initGadgetSpin()
		{
			needGadgetSpin = true;
			return this;
		}
		public AchiveDesc initGadgetTime()
		{
			needGadgetTime = true;
			return this;
		}
		public AchiveDesc initGadgetSuper()
		{
			needGadgetSuper = true;
			return this;
		}
		public AchiveDesc initGadgetLine()
		{
			needGadgetLine = true;
			return this;
		}
		public AchiveDesc initGadgetNot()
		{
			needGadgetNot = true;
			return this;
		}
		public AchiveDesc initGadgetTwo()
		{
			needGadgetTwo = true;
			return this;
		}
		public AchiveDesc initShootForce(AchiveShootType _shootForceType)
		{
			shootForce = _shootForceType;
			return this;
		}
		public AchiveDesc setGlobalType(AchiveGlobalType _type)
		{
			achiveGlobal = _type;
			return this;
		}
	}
}
