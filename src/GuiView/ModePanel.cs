/*
 * Builds the mode details panel: a title and description for the chosen game mode, reward and
 * optional bid values with icons, an animated mode icon, and four action buttons. ModeDesc
 * supplies localized titles and descriptions from a JSON text asset, indexed by mode id.
 * changeMode fills the panel for a mode. setRestriction then switches between the play, shop and
 * timed buy-now states, the last with a live countdown. hidePanel covers the panel with a lock
 * message. Button presses become framework commands or an EventButPressed raised on the panel's
 * transform.
 */
using Bill.Game;
using Framework;
using System.Collections.Generic;
using System;
using Framework.Tweener;
using Tweener = Framework.Tweener;
using UnityEngine;

namespace GuiView
{
    /// <summary>
    /// Loads one localized title and description per mode; an entry's position in its language's
    /// array is its mode id.
    /// </summary>
    public class ModeDesc
    {
        List<string> title = new List<string>();
        List<string> desc = new List<string>();

        public ModeDesc()
        {
            var text = (Resources.Load(@"txt/TextDesc/ModeDesc/modeDesc") as TextAsset).text;
            System.Collections.Hashtable dict = MiniJSON.JSON.JsonDecode(text) as System.Collections.Hashtable;

            // The top level of the JSON is keyed by the language code from Localize.getLang();
            // each key holds an array of objects with "mode" and "desc" strings.
            System.Collections.ArrayList arr = dict[Localize.getLang()] as System.Collections.ArrayList;
            foreach (var value in arr)
            {
                // Non-object entries are skipped and don't take a mode id; the two lists stay the
                // same length and in step.
                if (!(value is System.Collections.Hashtable))
                    continue;
                var pair = value as System.Collections.Hashtable;
                string t = pair["mode"] as string;
                string d = pair["desc"] as string;

                title.Add(t);
                desc.Add(d);
            }
        }

        public string getTitle(int _modeId)
        {
            // An id beyond the loaded entries makes the List indexer throw
            // ArgumentOutOfRangeException.
            return title[_modeId];
        }

        public string getDesc(int _modeId)
        {
            return desc[_modeId];
        }
    }

    public class ModePanel:Window
    {
        /// <summary>
        /// Reference size of the mode icon in unscaled pixels; it is multiplied by ratio when text
        /// is laid out below the icon.
        /// </summary>
        const int icow = 215;
        const int icoh = 148;

        ModeDesc modeDesc = new ModeDesc();
        IGuiText txtTitle;
        IGuiText txtDesc;
        IGuiText txtRewardVal;
        IGuiText txtRewardText;
        IGuiText txtBidVal;
        IGuiText txtBidText;
        IGuiText txtGoldPrice;
        IGuiTransform cashIco;
        IGuiTransform bidIco;
        IGuiTransform goldIco;
        IWndTransform shopButWnd;
        IWndTransform startButWnd;
        IWndTransform nowButWnd;
        IWndTransform showInvButWnd;
        StarAnim starAnim;

        /// <summary>
        /// Scale factor from the unscaled layout to the current screen; every pixel constant in the
        /// layout code is multiplied by it.
        /// </summary>
        float ratio = WndSizes.getModePanelRatio();
        int mode;

        /// <summary>
        /// The property type the shop button opens the shop on; setRestriction sets it.
        /// </summary>
        GamePropertyType propRestType;
        /// <summary>
        /// Description template for the timed state; on every countdown tick each % is replaced
        /// with the remaining time.
        /// </summary>
        string restDesc = string.Empty;

        bool locked;

        public ModePanel(uint _z)
            : base(0, _z)
        {
            trnsfrm.hasParent = true;
            txtTitle = trnsfrm.FindGui("tfTitle").guiText;
            txtDesc = trnsfrm.FindGui("tfDesc").guiText;
            txtRewardVal = trnsfrm.FindGui("tfRewardVal").guiText;
            txtRewardText = trnsfrm.FindGui("tfRewardText").guiText;
            txtGoldPrice = trnsfrm.FindGui("tfGoldPrice").guiText;

            FW.addCmdListener<CmdBuyTourAccessA>(onCmdBuyTourAccessA);
            // positioning assigns the four button window fields, so it has to run before the touch
            // zones below are attached to them.
            positioning();

            // The hit zone is larger than the button texture: it is offset by −0.1 of the width
            // and −1 of the height, and spans 1.4 × width by 2.2 × height. For example, a 250×62
            // button gets a 350×136 zone. Listeners fire on touch begin, not on release.
            IGuiTexture t = shopButWnd.FindGui("but_back").guiTexture;
            ((ITouchDispatcher)shopButWnd.window.addTouchZoneGuiTexture(t, -0.1f * t.sizes.x, -1f*t.sizes.y, 1.4f*t.sizes.x, 2.2f*t.sizes.y, null)).addTouchListener<CmdTouchWndBegins>(onShopBut);

            t = startButWnd.FindGui("but_back").guiTexture;
            ((ITouchDispatcher)startButWnd.window.addTouchZoneGuiTexture(t, -0.1f * t.sizes.x, -1f * t.sizes.y, 1.4f * t.sizes.x, 2.2f * t.sizes.y, null)).addTouchListener<CmdTouchWndBegins>(onStartBut);

            t = nowButWnd.FindGui("but_back").guiTexture;
            ((ITouchDispatcher)nowButWnd.window.addTouchZoneGuiTexture(t, -0.1f * t.sizes.x, -1f * t.sizes.y, 1.4f * t.sizes.x, 2.2f * t.sizes.y, null)).addTouchListener<CmdTouchWndBegins>(onNowBut);

            t = showInvButWnd.FindGui("but_back").guiTexture;
            ((ITouchDispatcher)showInvButWnd.window.addTouchZoneGuiTexture(t, -0.1f * t.sizes.x, -1f * t.sizes.y, 1.4f * t.sizes.x, 2.2f * t.sizes.y, null)).addTouchListener<CmdTouchWndBegins>(onShowInvBut);
        }


        /// <summary>
        /// Each button child is a ModePanelBut on z 10; the type string picks its label, icon and
        /// layout.
        /// </summary>
        public override IWindow createChild(string _childId, int childIndex)
        {
            switch(_childId)
            {
                case "ButPlay": return new ModePanelBut(10, "Play");
                case "ButShop": return new ModePanelBut(10, "Shop");
                case "ButBuy": return new ModePanelBut(10, "Buy");
                case "ButShowInv": return new ModePanelBut(10, "ShowInv");
            }
            return null;
        }





        private void positioning()
        {
            // Positions below are viewport fractions, made by dividing scaled pixel values by the
            // screen width or height.
            float w = Screen.width;
            float h = Screen.height;
            float x = 299; //!!!HARDCODE!!! start button right coordinate
            float y = 693; //!!!HARDCODE!!! buttons bottom coordinate
            // For example, with ratio 1 on a 1024-wide screen, wNorm = 1 − 299/1024/2 ≈ 0.854 and
            // wDisp = 1 − 299/1024 ≈ 0.708.
            float wNorm = 1f - x*ratio / w/2f;                  // for ajusting ine middle of the panel area
            float wDisp = 1f - x*ratio / w;                     // for showing descriptions in maximum area

            MyVector2 pos = new MyVector2();
            float yMod = WndSizes.getGameTopBarHeight();

            shopButWnd = trnsfrm.FindWnd("ButShop");
            startButWnd = trnsfrm.FindWnd("ButPlay");
            nowButWnd = trnsfrm.FindWnd("ButBuy");
            showInvButWnd = trnsfrm.FindWnd("ButShowInv");

            // The state methods show and hide buttons by setting hasParent; here all four start
            // attached.
            shopButWnd.hasParent = true;
            startButWnd.hasParent = true;
            nowButWnd.hasParent = true;
            showInvButWnd.hasParent = true;

            pos.Set(wNorm, 95f*ratio/h);
            showInvButWnd.localPosition = pos;

            // Shop, play and buy-now share one spot, and setRestriction attaches at most one of
            // them.
            pos.Set(wNorm, 20f*ratio / h);
            shopButWnd.localPosition = pos;
            startButWnd.localPosition = pos;
            nowButWnd.localPosition = pos;

            IGuiTransform rp = trnsfrm.FindGui("rpanel_cell");
            // The background cell is 512 × 693 scaled pixels, positioned at half its own height
            // above y 0.
            rp.guiTexture.sizes = MyVector2.set(512f * ratio, y * ratio, CoordSpace.CS_SCREEN);
            rp.guiTexture.setURange(1f, 64f, 0f, 0f, 0f);
            pos.Set(wDisp, y * ratio / 2f / h);
            rp.localPosition = pos;

            txtGoldPrice.fontSize = (int)(36f * ratio);
            txtGoldPrice.enabled = false;
            pos.Set(wNorm, 130f * ratio/h);
            txtGoldPrice.trnsfrm.localPosition = pos;
            txtGoldPrice.text = LobbyLocalize.GetText("PlayNow");
            goldIco = trnsfrm.FindGui("gold_price");
            Shared.UsefulFunc.scaleRect(goldIco.guiTexture, ratio);
            goldIco.guiTexture.enabled = false;
            // The gold icon is placed from txtGoldPrice's screen rectangle, so the text's size,
            // position and string have to be set first.
            goldIco.localPosition = new MyVector2(txtGoldPrice.GetScreenRect().xMax -27f*ratio, txtGoldPrice.GetScreenRect().yMin+25f*ratio, CoordSpace.CS_SCREEN);

            txtTitle.fontSize = (int)(60f * ratio);
            // The title sits below the top bar and the icon height, plus 10 scaled pixels; the
            // description goes 90 scaled pixels lower.
            pos.Set(wNorm, 1f-(yMod + icoh*ratio + 10f*ratio)/h);
            txtTitle.trnsfrm.localPosition = pos;

            txtDesc.fontSize = (int)(36f * ratio);
            pos.Set(wNorm, 1f - (yMod + icoh * ratio + 100f*ratio) / h);
            txtDesc.trnsfrm.localPosition = pos;

            txtRewardText.fontSize = (int)(40f*ratio);
            // Labels sit at x − 25 scaled pixels from the right edge and values at 26; the reward
            // row is at height 165 and the bid row at 105.
            pos.Set(1f - (x-25f) * ratio / w, 165f*ratio/h);
            txtRewardText.trnsfrm.localPosition = pos;
            txtRewardText.text = LobbyLocalize.GetText("Reward");

            txtRewardVal.fontSize = (int)(40f * ratio);
            pos.Set(1f - 26f * ratio / w, 165f * ratio / h);
            txtRewardVal.trnsfrm.localPosition = pos;

            cashIco = trnsfrm.FindGui("cash_reward");
            Shared.UsefulFunc.scaleRect(cashIco.guiTexture, ratio*1.5f);
            cashIco.localPosition = MyVector2.set(1f - 45f * ratio / w, 195f * ratio / h);

            txtBidVal = trnsfrm.FindGui("tfBidVal").guiText;
            txtBidVal.fontSize = (int)(40f * ratio);
            pos.Set(1f - 26f * ratio / w, 105f * ratio / h);
            txtBidVal.trnsfrm.localPosition = pos;
            txtBidVal.text = "100";

            txtBidText = trnsfrm.FindGui("tfBid").guiText;
            txtBidText.fontSize = (int)(40f * ratio);
            pos.Set(1f - (x - 25f) * ratio / w, 105f * ratio / h);
            txtBidText.trnsfrm.localPosition = pos;
            txtBidText.text = LobbyLocalize.GetText("Bid");

            bidIco = trnsfrm.FindGui("cash_bid");
            Shared.UsefulFunc.scaleRect(bidIco.guiTexture, ratio * 1.5f);

            // The icon's left edge starts half a reference icon width left of wNorm, and its top
            // sits just under the top bar; StarAnim adds half its texture size to these.
            starAnim = new StarAnim(this, wNorm - (icow * ratio) / w / 2f, 1f - (yMod/h + 0f*ratio), ratio);
        }

        private void posIco()
        {
            // Icons are placed in screen pixels, 45 scaled pixels plus the value text's current
            // width in from the right edge, so this must run after the value strings change. For
            // example, a 1024-wide screen, ratio 1 and a 60-wide text put the cash icon at x 919.
            float w = txtRewardVal.sizes.x; 
            cashIco.localPosition = MyVector2.set(Screen.width - 45f * ratio - w, 195f*ratio, CoordSpace.CS_SCREEN);

            w = txtBidVal.sizes.x;
            bidIco.localPosition = MyVector2.set(Screen.width - 45f * ratio - w, 135f * ratio, CoordSpace.CS_SCREEN);
        }



        public void changeMode(int _mode, int _reward)
        {
            mode = _mode;
            txtTitle.text = modeDesc.getTitle(_mode);
            txtDesc.text = modeDesc.getDesc(_mode);
            txtRewardVal.text = _reward.ToString();

            // The bid row appears only for mode 6 with a reward other than 200, and it shows half
            // the reward truncated: 300 gives 150, 75 gives 37.
            bool b = _mode==6 && _reward!=200;
            if (b)
                txtBidVal.text = ((int)(_reward/2f)).ToString();

            txtBidVal.enabled = b;
            txtBidText.enabled = b;   
            bidIco.guiTexture.enabled = b;
            posIco();

            // The icon swap animation starts on every call, even when the mode is unchanged.
            starAnim.changeMode(_mode);
            // Mode 7 attaches the invitations button and relabels the play button as Invite; every
            // other mode detaches it and restores Play.
            if (_mode==7)
            {
                showInvButWnd.hasParent = true;
                (startButWnd.window as ModePanelBut).setButText(LobbyLocalize.GetText("Invite"));
            }
            else
            {
                showInvButWnd.hasParent = false;
                (startButWnd.window as ModePanelBut).setButText(LobbyLocalize.GetText("Play"));
            }

            // This check runs after the mode 7 branch, so for mode 8 every button ends up
            // detached.
            if (_mode == 8)         // reserved for daily modes
            {
                startButWnd.hasParent = false;
                shopButWnd.hasParent = false;
                nowButWnd.hasParent = false;
                showInvButWnd.hasParent = false;
            }
        }




        /// <summary>
        /// Raises EventButPressed with id 0 on the panel transform, for listeners further up.
        /// </summary>
        void onStartBut(CmdTouchWndBegins _tch)
        {
            ((IEventDispatcher)trnsfrm).dispatchEvent<EventButPressed>(new EventButPressed(0, null));
        }

        void onShopBut(CmdTouchWndBegins _tch)
        {
            // Opens the property shop on the type set by setRestriction, or on NONE when no
            // property is restricting.
            if (propRestType != GamePropertyType.NONE)
                FW.dispatchCmd(CmdShopOfPropsOpen.init(propRestType));
            else
                FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.NONE));
        }


        void onNowBut(CmdTouchWndBegins _tch)
        {
            FW.dispatchCmd(CmdBuyTourAccessQ.init());
        }

        void onShowInvBut(CmdTouchWndBegins _tch)
        {
            // Signed-in players get the invitations list; other players get the sign-in menu with
            // a localized explanation.
            if (Gameplus.getAuth().isSignedIn())
                Gameplus.getMultiplayer().showInvitations();
            else
                FW.dispatchCmd(CmdDisplaySignInMenu.init(SaleLocalize.GetText("SignIn4OnlineDesc")));
        }




        /// <summary>
        /// Every CmdBuyTourAccessA raises the same EventButPressed(0) that the play button does.
        /// </summary>
        void onCmdBuyTourAccessA(CmdBuyTourAccessA _cmd)
        {
            ((IEventDispatcher)trnsfrm).dispatchEvent<EventButPressed>(new EventButPressed(0, null));
        }




        /// <summary>
        /// _desc off % inside is replaced with time string
        /// </summary>
        /// <param name="_isRest"></param>
        /// <param name="_desc"></param>
        public void setRestriction(bool _isRest, string _desc, GamePropertyType _propRestType, bool _isTime, float _secsLeft)
        {
            // There are three states: not restricted shows play; restricted without time shows
            // shop; restricted with time shows buy-now with the gold price and a countdown.
            restDesc = _desc;
            propRestType = _propRestType;

            // Any running countdown is dropped unless this call starts a new one, so a stale tick
            // can't overwrite the new description.
            if (!_isRest || !_isTime)
                Tweener.Tweener.removeTween(onTimeRestUpdate);

            if (!_isRest)
            { 
                // Restores the mode's own description; the invitations button is left as
                // changeMode set it.
                txtDesc.text = modeDesc.getDesc(mode);
                startButWnd.hasParent = true;
                shopButWnd.hasParent = false;
                nowButWnd.hasParent = false;
                goldIco.guiTexture.enabled = false;
                txtGoldPrice.enabled = false;
                return;
            }
            txtDesc.text = _desc;

            if (!_isTime)
            {
                startButWnd.hasParent = false;
                showInvButWnd.hasParent = false;
                shopButWnd.hasParent = true;
                nowButWnd.hasParent = false;
                goldIco.guiTexture.enabled = false;
                txtGoldPrice.enabled = false;
            }
            else
            {
                startButWnd.hasParent = false;
                showInvButWnd.hasParent = false;
                shopButWnd.hasParent = false;
                nowButWnd.hasParent = true;
                goldIco.guiTexture.enabled = true;
                txtGoldPrice.enabled = true;

                string timeDesc = restDesc;
                timeDesc = timeDesc.Replace("%", Shared.TimeStr.getTimeStr((int)_secsLeft));
                txtDesc.text = timeDesc;

                // The tween runs linearly from _secsLeft down to 0 over _secsLeft seconds, so its
                // value is always the seconds still left. The old tween is removed first so only
                // one countdown runs.
                Tweener.Tweener.removeTween(onTimeRestUpdate);
                Tweener.Tweener.addTween(new TweenParams(_secsLeft, 0, _secsLeft, Transition.Type.LINEAR, onTimeRestUpdate, null, onTimeRestComplete, null));
            }
        }



        /// <summary>
        /// Redraws the description from the template on every tick, truncating the remaining
        /// seconds to a whole number.
        /// </summary>
        void onTimeRestUpdate(float _val, object _params = null)
        {
            string timeDesc = restDesc;
            timeDesc = timeDesc.Replace("%", Shared.TimeStr.getTimeStr((int)_val));
            txtDesc.text = timeDesc;
        }
        void onTimeRestComplete(object _params = null)
        {
            // When the countdown ends, the panel falls back to the unrestricted state with the
            // play button.
            setRestriction(false, string.Empty, GamePropertyType.NONE, false, 0f);
            txtDesc.text = modeDesc.getDesc(mode);
        }




        public void hidePanel(bool _b, string _desc)
        {
            // When locked, the panel hides every button, the gold price, the bid row and the
            // countdown, and shows _desc in the larger 60-pixel font.
            locked = _b;
            starAnim.hideStar(locked);

            if (locked)
            {
                startButWnd.hasParent = false;
                shopButWnd.hasParent = false;
                nowButWnd.hasParent = false;
                showInvButWnd.hasParent = false;
                goldIco.guiTexture.enabled = false;
                txtGoldPrice.enabled = false;
                txtDesc.text = _desc;
                txtDesc.fontSize = (int)(60 * ratio);
                txtBidVal.enabled = false;
                txtBidText.enabled = false;
                bidIco.guiTexture.enabled = false;
                Tweener.Tweener.removeTween(onTimeRestUpdate);
            }
            else
                txtDesc.fontSize = (int)(36 * ratio);
            // Unlocking only restores the font size, the title and the reward row. Buttons stay
            // detached until setRestriction attaches one, and the bid row stays hidden until
            // changeMode shows it.
            txtTitle.enabled = !locked;
            txtRewardText.enabled = !locked;
            txtRewardVal.enabled = !locked;
            cashIco.guiTexture.enabled = !locked;
        }
    }
}
