/*
 * Runs the shop hint only while the total rating is at most 3. Reaching rank level 2 shows the
 * hint and flags the shop item cues, and opening the prop shop hides the hint. A purchase that
 * lifts the rating above 3 removes every listener and clears the cue flag.
 */
using UnityEngine;
using Bill.Game;
using Framework;
using Shared;
using Bill.Ui;

namespace GuiView
{
    public class ShopTipScript
    {

        public ShopTipScript()
        {
            if (GameProps.getRatingTotal() > 3) return;

            FW.addCmdListener<CmdRank>(onCmdRank);
            FW.addCmdListener<CmdShopOfPropsOpen>(onCmdShopOfPropsOpen);
            FW.addCmdListener<CmdPropertyBuyed>(onCmdPropertyBuyed);
        }

        void onCmdRank(CmdRank _cmd)
        {
            if (_cmd.getLevel() >= 2)
            {
                // Listening stops here so the hint is raised only once.
                FW.removeCmdListener<CmdRank>(onCmdRank);
                ShopTipGui.show();
                createTip();
            }
        }

        void onCmdPropertyBuyed(CmdPropertyBuyed _cmd)
        {
            if (GameProps.getRatingTotal() > 3) 
            {
                destroy();
            }
        }

        void onCmdShopOfPropsOpen(CmdShopOfPropsOpen _cmd)
        {
            ShopTipGui.hide();
        }

        private void createTip()
        {
            WndShopItemCue.NeedTip = true;
        }

        void destroy()
        {
            FW.removeCmdListener<CmdRank>(onCmdRank);
            FW.removeCmdListener<CmdShopOfPropsOpen>(onCmdShopOfPropsOpen);
            FW.removeCmdListener<CmdPropertyBuyed>(onCmdPropertyBuyed);
            WndShopItemCue.NeedTip = false;
        }
    }
}
