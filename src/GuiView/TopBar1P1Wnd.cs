/*
 * The 1P1 top bar. It builds the user container and the points view on its own transform, and adds
 * a round number label at the top-right. The label starts at "1" and is rewritten with the round
 * id on each round-changed command.
 */
using UnityEngine;
using Framework;
using Framework.MMC;
using Framework.Tweener;
using Bill;
using Bill.Ui;
using com.renvoto.gameplus;

namespace GuiView
{
	public class TopBar1P1Wnd : Window
	{
		private PvPUsersCont1P1 pvpUsersCont;
		private IGuiText tRound;
		
		public TopBar1P1Wnd(uint _z):base(BehaviourScript.get().prefabTopBar1P1, 0, _z)
		{
			
			pvpUsersCont = new PvPUsersCont1P1(trnsfrm);
			new GamePointsView(trnsfrm, WndSizes.getGameTopBarRatio());
			
			float tRatio = WndSizes.getGameTopBarRatio();
			float sw = WndSizes.sw;
			float sh = WndSizes.sh;
			tRound = trnsfrm.FindGui("tfRoundName").guiText;
			// The label is placed 20 scaled pixels from the right edge and 12 from the top.
			tRound.trnsfrm.localPosition = MyVector2.set(1.0f-20.0f*tRatio/sw,1.0f-12.0f*tRatio/sh);
			tRound.fontSize = (int)(60*tRatio);
			tRound.text = "1";
			
			FW.addCmdListener<Bill.CmdRoundChanged>(onCmdRoundChanged);
			
		}

		void onCmdRoundChanged(CmdRoundChanged _cmd)
		{
			tRound.text = _cmd.getRoundId().ToString();	
		}
	}
}
