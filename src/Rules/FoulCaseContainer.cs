/*
 * Groups foul cases into one. Each lifecycle call is passed to every child in the order they were
 * added. Any foul a child raises is re-dispatched from the container, so one listener sees them
 * all.
 */
using System.Collections.Generic;
using Framework;
using Interaction;

namespace Rules
{
	public class FoulCaseContainer : IFoulCase
	{
		private List<IFoulCase>					elems = new List<IFoulCase>();
		
		public FoulCaseContainer(int _descId)
		{
			
		}
		
		public void addElem(IFoulCase _elem)
		{
			elems.Add(_elem);
			_elem.addEventListener<EventRulesFoul>(onFoulOccur);
		}
		
		public override void moveStart()
		{
			foreach (IFoulCase fc in elems)
			{
				fc.moveStart();
			}
		}
		
		public override void moveFinish2()
		{
			foreach (IFoulCase fc in elems)
			{
				fc.moveFinish2();
			}
		}
		
		public override void setBallType(BallType _ballType)
		{
			foreach (IFoulCase fc in elems)
			{
				fc.setBallType(_ballType);
			}
		}
		
		public override void endFirstMoveFoul()
		{
			foreach (IFoulCase fc in elems)
			{
				fc.endFirstMoveFoul();
			}
		}
		
		public override void replaceCtrl(IController _ctrl)
		{
			foreach (IFoulCase fc in elems)
			{
				fc.replaceCtrl(_ctrl);
			}
		}
		
		public override void destroy()
		{
			// Each child is unsubscribed before it is destroyed, and the list is then emptied, so
			// later calls reach no child.
			foreach (IFoulCase fc in elems)
			{
				fc.removeEventListener<EventRulesFoul>(onFoulOccur);
				fc.destroy();
			}
			elems.Clear();
		}
		
		private void onFoulOccur(EventRulesFoul _ev)
		{
			dispatchEvent(_ev);
		}
	}
}
