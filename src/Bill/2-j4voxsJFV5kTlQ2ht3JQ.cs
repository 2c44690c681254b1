/*
 * Drives the round flow, shot count, cue and gadget state of a billiards match through framework
 * commands and real-time messages. Mode1P1Script builds a seeded quest order, and each takeNext
 * looks up that quest's rules and dispatches CmdRoundChanged with the round number and target
 * balls. CueProp and OppCue keep the local and opposing cue in step through CmdPropertySelected
 * commands and incoming CmdMsg2 messages. Gadget turns activation requests into controller calls
 * and, in 1P1 mode, echoes them to the other player. Mode1P1Script and Gadget register listeners
 * in their constructors and remove them in destroy, so destroy must be called before such an
 * instance is dropped.
 */
using Bill.Game;
using Framework;
using Game;
using MelviNix;
using Rules;
using Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Bill
{
	public class CmdRoundChanged : Framework.CmdSingleton<CmdRoundChanged>
	{
		private int roundId;
		private int targetBalls;
		public CmdRoundChanged()
		{
		}
		public int getRoundId()
		{
			return this.roundId;
		}
		public int getTargetBalls()
		{
			return this.targetBalls;
		}
		/// <summary>
		/// Reuses the instance returned by CmdSingleton.get when there is one and creates one
		/// otherwise, then overwrites both fields. A reference kept from an earlier call therefore
		/// shows the values of the latest call.
		/// </summary>
		public static CmdRoundChanged init(int _roundId, int _targetBalls)
		{
			CmdRoundChanged cmdRoundChanged = Framework.CmdSingleton<CmdRoundChanged>.get();
			if (cmdRoundChanged == null)
			{
				cmdRoundChanged = new CmdRoundChanged();
			}
			cmdRoundChanged.roundId = _roundId;
			cmdRoundChanged.targetBalls = _targetBalls;
			return cmdRoundChanged;
		}
	}
}
namespace Bill
{
	using System.Collections.Generic;

	/// <summary>
	/// Keeps the quest order, round counter and remaining shots for one session; rounds are
	/// 1-based, and numRound stays 0 until the first takeNext.
	/// </summary>
	public class Mode1P1Script
	{
		private int numRound;
		/// <summary>
		/// Remaining shots: starts at 4, is replaced by each STATE_SHOOTS command and is raised by
		/// give1P1Extra.
		/// </summary>
		private int numShots = 4;
		/// <summary>
		/// Each entry holds four ints; takeNext passes the first three to
		/// QuestRulesInfo.getQuestRules, and the fourth is the index 0..2 of the loop pass that
		/// added it.
		/// </summary>
		private List<int[]> questSeq = new List<int[]>();
		public Mode1P1Script(int _rand0)
		{
			FW.addCmdListener<Bill.Game.CmdNQuestStateChanged>(onCmdNQuestStateChanged);
			// Adds the same 17 entries three times, differing only in the last element, so the
			// list holds 51 entries in all.
			for (int i = 0; i < 3; i++)
			{
				this.questSeq.Add(new int[]
				{
					1,
					0,
					1,
					i
				});
				this.questSeq.Add(new int[]
				{
					1,
					0,
					2,
					i
				});
				this.questSeq.Add(new int[]
				{
					1,
					0,
					3,
					i
				});
				this.questSeq.Add(new int[]
				{
					1,
					0,
					4,
					i
				});
				this.questSeq.Add(new int[]
				{
					1,
					5,
					0,
					i
				});
				this.questSeq.Add(new int[]
				{
					1,
					5,
					1,
					i
				});
				this.questSeq.Add(new int[]
				{
					1,
					5,
					2,
					i
				});
				this.questSeq.Add(new int[]
				{
					3,
					5,
					0,
					i
				});
				this.questSeq.Add(new int[]
				{
					3,
					5,
					1,
					i
				});
				this.questSeq.Add(new int[]
				{
					3,
					5,
					2,
					i
				});
				this.questSeq.Add(new int[]
				{
					3,
					5,
					3,
					i
				});
				this.questSeq.Add(new int[]
				{
					3,
					5,
					4,
					i
				});
				this.questSeq.Add(new int[]
				{
					4,
					5,
					0,
					i
				});
				this.questSeq.Add(new int[]
				{
					4,
					5,
					1,
					i
				});
				this.questSeq.Add(new int[]
				{
					4,
					5,
					2,
					i
				});
				this.questSeq.Add(new int[]
				{
					4,
					5,
					3,
					i
				});
				this.questSeq.Add(new int[]
				{
					4,
					5,
					4,
					i
				});
			}
			// The shuffle depends only on _rand0, so the same seed always gives the same order.
			// Each pass picks num from 0 to Count-2 (Next excludes its bound, so here 0..49) and
			// moves that entry one slot later, which swaps it with its neighbour; for num 3, the
			// entries at 3 and 4 trade places. The last index is never picked directly, but an
			// entry can reach it through a swap.
			System.Random rand = new System.Random(_rand0);
			for (int i = 0; i < 100; i++)
			{
				int num = rand.Next(this.questSeq.Count - 1);
				int[] item = this.questSeq[num];
				this.questSeq.RemoveAt(num);
				this.questSeq.Insert(num + 1, item);
			}
		}
		public void takeNext()
		{
			// Incremented before use, so the first call reads entry 0; calls beyond the 51st would
			// index past the list.
			this.numRound++;
			// The fourth argument is always 0; the entry's fourth element is not passed here.
			QuestRulesDesc questRules = QuestRulesInfo.getQuestRules(this.questSeq[this.numRound - 1][0], this.questSeq[this.numRound - 1][1], this.questSeq[this.numRound - 1][2], 0);
			Framework.FW.dispatchCmd(CmdRoundChanged.init(this.numRound, questRules.targetBall));
		}
		/// <summary>
		/// Valid only after takeNext has run at least once, since numRound - 1 is -1 before that.
		/// </summary>
		public int[] getNum()
		{
			return this.questSeq[this.numRound - 1];
		}
		public int getRound()
		{
			return this.numRound;
		}
		private void onCmdNQuestStateChanged(CmdNQuestStateChanged _cmd)
		{
			QuestInfoType state = _cmd.getState();
			if (state == Rules.QuestInfoType.STATE_SHOOTS)
			{
				this.numShots = _cmd.getN();
			}
		}
		public int getLastShoots()
		{
			return this.numShots;
		}
		public void give1P1Extra()
		{
			this.numShots += 5;
		}
		public bool checkCompleteAllTasks()
		{
			// True from the 30th round on, which comes before the 51 entries run out.
			return this.numRound >= 30;
		}
		public void destroy()
		{
			// Removes the listener first, so no later STATE_SHOOTS command reaches this object
			// after its list is dropped.
			Framework.FW.removeCmdListener<Bill.Game.CmdNQuestStateChanged>(onCmdNQuestStateChanged);
			this.questSeq = null;
		}
	}
}
namespace Bill
{
	/// <summary>
	/// Holds the ids and stats of the selected cue, table and balls. The constructor reads the
	/// current selections, and later CmdPropertySelected commands overwrite the fields of the
	/// matching type. A type with no selection at construction keeps 0 until a command for it
	/// arrives.
	/// </summary>
	public class CueProp
	{
		public int help;
		public int spin;
		public int force;
		public int cueId;
		public int tableId;
		public int ballsId;
		public CueProp()
		{
			FW.addCmdListener<Bill.Game.CmdPropertySelected>(onCmdPropertySelected);
			Bill.Game.GamePropertyBalls selected = Bill.Game.GameProps.getSelected<Bill.Game.GamePropertyBalls>();
			if (selected != null)
			{
				this.ballsId = selected.getID();
			}
			Bill.Game.GamePropertyTable selected2 = Bill.Game.GameProps.getSelected<Bill.Game.GamePropertyTable>();
			if (selected2 != null)
			{
				this.tableId = selected2.getID();
			}
			Bill.Game.GamePropertyCue selected3 = Bill.Game.GameProps.getSelected<Bill.Game.GamePropertyCue>();
			if (selected3 != null)
			{
				this.cueId = selected3.getID();
				this.help = selected3.getHelp();
				this.spin = selected3.getSpin();
				this.force = selected3.getForce();
			}
		}
		/// <summary>
		/// Each property type updates only its own fields; a cue change refreshes help, spin, force
		/// and cueId together.
		/// </summary>
		private void onCmdPropertySelected(Bill.Game.CmdPropertySelected _cmd)
		{
			if (_cmd.getCurrent().getType() == Bill.Game.GamePropertyType.CUES)
			{
				Bill.Game.GamePropertyCue gamePropertyCue = _cmd.getCurrent() as Bill.Game.GamePropertyCue;
				this.help = gamePropertyCue.getHelp();
				this.spin = gamePropertyCue.getSpin();
				this.force = gamePropertyCue.getForce();
				this.cueId = gamePropertyCue.getID();
			}
			if (_cmd.getCurrent().getType() == Bill.Game.GamePropertyType.TABLES)
			{
				this.tableId = _cmd.getCurrent().getID();
			}
			if (_cmd.getCurrent().getType() == Bill.Game.GamePropertyType.BALLS)
			{
				this.ballsId = _cmd.getCurrent().getID();
			}
		}
	}
}
namespace Bill
{
	/// <summary>
	/// Applies gadget effects to one controller. In 1P1 mode it also forwards each locally
	/// requested gadget to the other player and applies the gadgets that player forwards.
	/// </summary>
	public class Gadget
	{
		private Interaction.IController targetCtrl;
		private bool is1P1;
		public Gadget(Interaction.IController _targetCtrl, bool _is1P1)
		{
			this.is1P1 = _is1P1;
			this.targetCtrl = _targetCtrl;
			FW.addCmdListener<Bill.Game.CmdNGadgetActivateRequest>(onGadget);
			if (this.is1P1)
			{
				FW.addCmdListener<global::Game.CmdMsg2>(onCmdMsg);
			}
		}
		private void onGadget(Bill.Game.CmdNGadgetActivateRequest _ev)
		{
			FW.dispatchCmd(Test.CmdTestText.init("Gadget::onGadget", -1));
			this.applyGadget((byte)_ev.getGadgetID());
			if (this.is1P1)
			{
				// Only locally raised requests are broadcast. A received freegdgt goes straight to
				// applyGadget, so it is not sent back and no echo loop forms.
				this.sendGadget(_ev.getGadgetID());
			}
		}
		/// <summary>
		/// Ids 1 to 4 map to large help, super spin, super help and time help; any other id does
		/// nothing.
		/// </summary>
		private void applyGadget(int _gid)
		{
			if (_gid == 1)
			{
				FW.dispatchCmd(Test.CmdTestText.init("Gadget::setLargeHelp", -1));
				this.targetCtrl.setLargeHelp();
			}
			if (_gid == 4)
			{
				this.targetCtrl.setTimeHelp();
			}
			if (_gid == 2)
			{
				this.targetCtrl.setSuperSpin();
			}
			if (_gid == 3)
			{
				this.targetCtrl.setSuperHelp();
			}
		}
		public void destroy()
		{
			FW.removeCmdListener<Bill.Game.CmdNGadgetActivateRequest>(onGadget);
			this.targetCtrl = null;
			if (this.is1P1)
			{
				FW.removeCmdListener<global::Game.CmdMsg2>(onCmdMsg);
			}
		}
		/// <summary>
		/// Mode 9 never gets a free gadget. Otherwise, a non-NONE freeGadget from the quest rules
		/// is run through onGadget as if requested, so in 1P1 mode it is broadcast too.
		/// </summary>
		public void giveFreeGadget(int location, int mode, int num, int complex)
		{
			if (mode == 9)
			{
				return;
			}
			QuestRulesDesc questRules = QuestRulesInfo.getQuestRules(location, mode, num, complex);
			if (questRules.freeGadget != Bill.Game.GADGET_ID.NONE)
			{
				this.onGadget(Bill.Game.CmdNGadgetActivateRequest.init(questRules.freeGadget));
			}
		}
		private void sendGadget(Bill.Game.GADGET_ID _gid)
		{
			JSONObject jSONObject = new JSONObject();
			jSONObject.AddField("cmd", "freegdgt");
			jSONObject.AddField("gid", ((int)_gid).ToString());
			// Sent unreliably, so if the message is lost, the other side never applies this
			// gadget.
			global::Game.MultyPlayer.get().BroadcastRealTimeMessage(jSONObject, com.renvoto.gameplus.BROADCAST_TYPE.UNRELIABLE);
		}
		private void onCmdMsg(global::Game.CmdMsg2 _cmd)
		{
			JSONObject msg = _cmd.getMsg();
			if (_cmd.getCmdName() == "freegdgt")
			{
				// The id travels as a decimal string in the gid field and is parsed back with
				// Convert.ToInt32.
				int num = Convert.ToInt32(msg.GetField("gid").str);
				this.applyGadget(num);
			}
		}
	}
}
namespace Bill
{
	using System.Collections.Generic;

	/// <summary>
	/// Tracks the opposing player's cue id. Local cue changes are broadcast as cueInfo, and
	/// incoming cueInfo or info messages set oppCue and announce the cue through CmdOppCueChanged.
	/// </summary>
	public class OppCue
	{
		private int oppCue;
		public OppCue()
		{
			FW.addCmdListener<global::Game.CmdMsg2>(onCmdMsg);
			FW.addCmdListener<CmdPropertySelected>(delegate(CmdPropertySelected _cmd)
			{
				// Sends only when the new selection is a cue and differs from the previous one, so
				// re-selecting the same cue sends nothing.
				if (_cmd.getCurrent() is GamePropertyCue && _cmd.getCurrent() != _cmd.getPrevios())
				{
					this.sendCueInfo(_cmd.getCurrent().getID());
				}
			});
		}
		public int getOppCueId()
		{
			return this.oppCue;
		}
		private void sendCueInfo(int _id)
		{
			JSONObject jSONObject = new JSONObject();
			jSONObject.AddField("cmd", "cueInfo");
			jSONObject.AddField("cueId", _id.ToString());
			// Sent reliably, unlike the gadget and aim messages, because the opponent's cue stays
			// as last received until another message arrives.
			global::Game.MultyPlayer.get().BroadcastRealTimeMessage(jSONObject, com.renvoto.gameplus.BROADCAST_TYPE.RELIABLE);
		}
		private void onCmdMsg(global::Game.CmdMsg2 _cmd)
		{
			JSONObject msg = _cmd.getMsg();
			string cmdName = _cmd.getCmdName();
			// Both message names carry the id in cueId and are handled the same way.
			if (cmdName == "cueInfo")
			{
				this.oppCue = Convert.ToInt32(msg.GetField("cueId").str);
				this.applyCue();
			}
			else if (cmdName == "info")
			{
				this.oppCue = Convert.ToInt32(msg.GetField("cueId").str);
				this.applyCue();
			}
		}
		private void applyCue()
		{
			// oppCue is 0 until the first message arrives.
			GamePropertyCue oppCue = GameProps.getByID(GamePropertyType.CUES, this.oppCue) as GamePropertyCue;
			FW.dispatchCmd(CmdOppCueChanged.init(oppCue));
		}
	}
}
