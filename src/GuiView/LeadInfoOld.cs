/*
 * An empty class whose constructor does nothing.
 */
using UnityEngine;
using Bill.Game.Tour;

namespace GuiView
{
	public class LeadInfoOld
	{
		public LeadInfoOld()
		{}
	}
}
