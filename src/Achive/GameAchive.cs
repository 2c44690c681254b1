/*
 * Base for achievement trackers. Subclasses call increaseProgress, which sends a progress command
 * with the achievement id only when every attached restriction passes at that moment. destroy
 * releases the restrictions.
 */
using System.Collections.Generic;

namespace Achive
{
	public class GameAchive
	{
		private int achiveId;
		private List<IAchiveRestriction> restrict;

		public GameAchive () {}

		public void setAchiveId(int _achiveId) {
			achiveId = _achiveId;
		}

		public void addRestriction(IAchiveRestriction _rest) {
			if(restrict == null)
				restrict = new List<IAchiveRestriction>();
			restrict.Add(_rest);
		}

		/// <summary>
		/// If one restriction fails, the whole amount is dropped and nothing is queued.
		/// </summary>
		public void increaseProgress(int _dprg) {
			if(restrict != null)
				foreach(IAchiveRestriction rest in restrict) {
					if(! rest.checkRestriction())
						return;
				}
			Framework.FW.dispatchCmd(Achive.CmdAchivementProgress.init(achiveId, _dprg));
		}

		public virtual void destroy() {
			if(restrict != null) {
				foreach(IAchiveRestriction a in restrict)
					a.destroy();
				restrict.Clear();
				restrict = null;
			}
		}
	}
}
