/*
 * Tracks one achievement's progress and active flag while the game runs. The constructor
 * subscribes to the framework's progress and deactivate commands. Each handler acts only when the
 * command's id matches this instance, and each progress change is re-dispatched to this
 * dispatcher's listeners as an EventAchiveProgress. Call destroy to remove both subscriptions.
 */
using UnityEngine;
using Framework;

namespace Achive
{
	public class AchiveBase : EventDispatcher
	{
		public AchiveBase(int _id, AchiveDesc _desc, int _prg)
		{
			// A null descriptor returns before any field is set or any listener is added, so the
			// instance keeps id 0 and active false.
			if(_desc == null)
			{
				return;
			}
			progress = _prg;
			active = true;
			
			id = _id;
			desc = _desc;
			
			FW.addCmdListener<CmdAchivementProgress>( onCmdAchievementProgress );
			FW.addCmdListener<CmdAchivementDeactivate>( onCmdAchivementDeactivate );
		}
		public void destroy()
		{
			FW.removeCmdListener<CmdAchivementProgress>( onCmdAchievementProgress );
			FW.removeCmdListener<CmdAchivementDeactivate>( onCmdAchivementDeactivate );
		}
		private void onCmdAchivementDeactivate(CmdAchivementDeactivate _cmd)
		{
			if( _cmd.getId() == id )
			{
				active = _cmd.isActive();
			}
		}
		private void onCmdAchievementProgress(CmdAchivementProgress _cmd)
		{
			if(_cmd.getId() == id)
			{
				int dPrg = _cmd.getProgressChange();
				progress += dPrg;
				// Progress is added to, not replaced. With progress 2, a change of 1 and prgMax 3,
				// the event carries prg 3, dPrg 1 and complete true.
				this.dispatchEvent<EventAchiveProgress>( new EventAchiveProgress( id, desc.titleId, progress, dPrg, desc.prgMax, isComplete(), desc.rulesParam1 ) );
			}
		}
		
		
		///// GETTERS & OTHER ////////////////////
		public bool isActive() { return active; }
		public bool isComplete() { return progress >= desc.prgMax; }
		
		public AchiveDesc getDesc() { return desc; }
		public int getId() { return id; }
		public int getProgress() { return progress; }
		
		
		
		///// FIELDS ////////////////////
		private AchiveDesc desc;
		private int id;
		private bool active = false;
		private int progress = 0;
	}
}
