/*
 * Error dialog for the leaderboard, with reload and cancel buttons and a localized title and
 * description.
 */
using UnityEngine;
using Framework;
using Game;

namespace GuiView
{
	public class LeadFailWnd : SimpleWnd
	{
		public LeadFailWnd(uint _z) :
		base
		(
			_z,
			StartLocalize.GetTitle("LeadErrReload"),
			SaleLocalize.GetText("ButCancel"),
			StartLocalize.GetTitle("LeadErrTitle"),
			StartLocalize.GetTitle("LeadErrDesc")
		)
		{}
	}
}
