/*
 * Builds the bottom button bars and the win and loss panels shown after a game, and works out the
 * bonus coins for a win. MenuDownBar lays out three equal-width touch zones with icons and labels.
 * Its subclasses decide what each zone does by dispatching framework commands or raising an
 * EventDownMenu. MenuGameWin and MenuGameLoose size their panels from the screen height left
 * between the top and bottom bars, and MenuGameWin.setContent restarts a MenuWinAnim that counts
 * the reward rows up one after another. BonusCashCalc listens for game-mode, quest, round and
 * ball-type commands and answers a CmdBonusValue query with the reward it derives from them.
 */
using System;
using UnityEngine;
using Bill.Game;
using Rules;
using BallType = Bill.Game.BallType;
using Game;
using MelviNix;
using Shared;
using Framework;
using Framework.MMC;
using Framework.Tweener;
using Bill;
using Shared;

namespace GuiView
{
    /// <summary>
    /// Base bottom bar: the constructor creates the touch zones and runs the layout, and subclasses
    /// override the three empty handlers to give the zones behaviour.
    /// </summary>
    public class MenuDownBar : Window, IRemovedFromStage
    {
        //==================================================================================================================
        //      constructor
        //==================================================================================================================
        public MenuDownBar(GameObject _prefab, uint _z) :
            base(_prefab, 0, _z)
        {
            float ws = Screen.width;
            float ratio = WndSizes.getDownBarRatio();

            Framework.IGuiTexture btex = trnsfrm.FindGui("downbar_cell").guiTexture;

            // Each zone is a third of the screen width and 176 units tall scaled by the down-bar
            // ratio, all built on the downbar_cell texture; on a 1024-pixel-wide screen the zones
            // start at x 0, about 341 and about 683.
            addTouchZoneGuiTexture(btex, 0, 0, ws / 3, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnExit);
            addTouchZoneGuiTexture(btex, ws / 3, 0, ws / 3, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnSkip);
            addTouchZoneGuiTexture(btex, 2*ws / 3, 0, ws / 3, 176 * ratio).addTouchListener<CmdTouchWndBegins>(onBtnRestart);
            positioning();
        }

        /// <summary>
        /// Empty here, so a bar without an override ignores touches on this zone.
        /// </summary>
        protected virtual void onBtnExit(CmdTouchWndBegins _tch) {
        }
        

        protected virtual void onBtnSkip(CmdTouchWndBegins _tch)
        {
        }
        protected virtual void onBtnRestart(CmdTouchWndBegins _tch) {
        }

        /// <summary>
        /// Lays out every element from the current Screen size and down-bar ratio; pixel offsets
        /// are divided by screen width or height to become viewport fractions.
        /// </summary>
        private void positioning()
        {
            float ws = Screen.width;
            float hs = Screen.height;
            float ratio = WndSizes.getDownBarRatio();

            Framework.IGuiTransform backCell = trnsfrm.FindGui("back_cell");
            // r is the larger of the width and height scales against a 1024x768 reference; at
            // 2048x1536 r is 2 and the first U value passed below is 2048 / 16 = 128, the same as
            // at 1024x768.
            float r = Mathf.Max(ws / 1024f, hs / 768f);
            backCell.guiTexture.sizes = MyVector2.set(ws, hs, CoordSpace.CS_SCREEN);
            backCell.guiTexture.setURange((ws / (8 * r)), 1, 0, 0, 0);
            backCell.localPosition = MyVector2.set(0.5f, 0.5f, CoordSpace.CS_VIEWPORT);


            Framework.IGuiTransform bar_pnl = trnsfrm.FindGui("downbar_cell");
            // The bar texture is 256 units tall scaled by the ratio, while the touch zones above
            // cover only 176 of them.
            bar_pnl.guiTexture.sizes = MyVector2.set(ws, WndSizes.getDownBarRatio() * 256, CoordSpace.CS_SCREEN);
            bar_pnl.guiTexture.setVRange(1, 1f * 0.125f / 2, 0);
            bar_pnl.localPosition = MyVector2.set(0.5f, WndSizes.getDownBarRatio() * 58 / hs, CoordSpace.CS_VIEWPORT);
            
            Framework.IGuiTransform btn1_t = trnsfrm.FindGui("b1");
            UsefulFunc.scaleRect(btn1_t.guiTexture, ratio);
            // Buttons sit at the centres of the three thirds, 0.17, 9/18 = 0.5 and 0.83 of the
            // width, so each icon lies over its own touch zone.
            btn1_t.localPosition = MyVector2.set(0.17f, ratio * 100 / hs, CoordSpace.CS_VIEWPORT);

            Framework.IGuiTransform btn2_t = trnsfrm.FindGui("b2");
            UsefulFunc.scaleRect(btn2_t.guiTexture, ratio);
            btn2_t.localPosition = MyVector2.set(9 * (1f / 18), ratio * 100 / hs, CoordSpace.CS_VIEWPORT);

            Framework.IGuiTransform btn3_t = trnsfrm.FindGui("b3");
            UsefulFunc.scaleRect(btn3_t.guiTexture, ratio);
            btn3_t.localPosition = MyVector2.set(0.83f, ratio * 100 / hs, CoordSpace.CS_VIEWPORT);

            Framework.IGuiTransform bar_split1 = trnsfrm.FindGui("bar_split1");
            UsefulFunc.scaleRect(bar_split1.guiTexture, ratio);
            // Dividers go at the one-third and two-thirds boundaries, lifted by half their scaled
            // height.
            bar_split1.localPosition = MyVector2.set(0.33f, bar_split1.guiTexture.sizes.y / 2 / hs, CoordSpace.CS_VIEWPORT);

            Framework.IGuiTransform bar_split2 = trnsfrm.FindGui("bar_split2");
            UsefulFunc.scaleRect(bar_split2.guiTexture, ratio);
            bar_split2.localPosition = MyVector2.set(0.66f, bar_split2.guiTexture.sizes.y / 2 / hs, CoordSpace.CS_VIEWPORT);



            // Every label gets black at 0.85 alpha and a 40-unit font scaled by the ratio, and
            // sits 5 scaled units up under its button.
            Color textureColor = new Color(0, 0, 0, 0.85f);
            Framework.IGuiTransform exit_tf = trnsfrm.FindGui("tf1");
            exit_tf.guiText.fontSize = (int)(40 * ratio);

            exit_tf.guiText.material.color = textureColor;
            exit_tf.localPosition = MyVector2.set(0.17f, ratio * 5 / hs, CoordSpace.CS_VIEWPORT);

            Framework.IGuiTransform shop_tf = trnsfrm.FindGui("tf2");
            shop_tf.guiText.fontSize = (int)(40 * ratio);
            shop_tf.localPosition = MyVector2.set(9 * (1f / 18), ratio * 5 / hs, CoordSpace.CS_VIEWPORT);
            shop_tf.guiText.material.color = textureColor;

            Framework.IGuiTransform restart_tf = trnsfrm.FindGui("tf3");
            restart_tf.guiText.fontSize = (int)(40 * ratio);
            restart_tf.localPosition = MyVector2.set(0.83f, ratio * 5 / hs, CoordSpace.CS_VIEWPORT);
            restart_tf.guiText.material.color = textureColor;
        }
        //=========================================================
        // now after remove all win elements they just cleared from memory
        //==========================================================

        public void onRemovedFromStage()
        {
            trnsfrm.hasParent = false;
        }
    }



    /// <summary>
    /// Bottom bar for player-versus-player games: Exit goes to the lobby, the middle zone opens the
    /// shop, and Rematch raises EventDownMenu only while it is drawn as available and the ready
    /// flag is off.
    /// </summary>
    public class PvpDownBar : MenuDownBar
    {
        /// <summary>
        /// Last value received from CmdVwrReady; while true, Rematch touches are ignored.
        /// </summary>
        bool isReady = false;
        /// <summary>
        /// Tracks the look set by showStartBut, starting as available.
        /// </summary>
        private bool vis = true;
        /// <summary>
        /// Half-alpha black draws Rematch as unavailable; opaque black draws it as available.
        /// </summary>
        Color gray = new Color(0, 0, 0, 0.5f);
        Color black = new Color(0, 0, 0, 1f);
        public PvpDownBar(uint _z) :
            base(BehaviourScript.get().prefabPvpDownbar, _z)
        {
            Framework.IGuiTransform exit_tf = trnsfrm.FindGui("tf1");
            exit_tf.guiText.text = GameLocalize.GetText("Exit");

            Framework.IGuiTransform shop_tf = trnsfrm.FindGui("tf2");
            shop_tf.guiText.text = GameLocalize.GetText("Shop");

            Framework.IGuiTransform restart_tf = trnsfrm.FindGui("tf3");
            restart_tf.guiText.text = GameLocalize.GetText("Rematch");


            // Keeps isReady in step with each CmdVwrReady so onBtnRestart can check it.
            FW.addCmdListener<CmdVwrReady>(_cmd =>
            {
                isReady = _cmd.isReady;
            });
        }

        //функция выхода из игры
        protected override void onBtnExit(CmdTouchWndBegins _tch)
        {
            FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
        }

        //функция вызова магазина
        protected override void onBtnSkip(CmdTouchWndBegins _tch)
        {
            FW.dispatchCmd(CmdShopOfPropsOpen.init());
        }

        //функция перезапуска игры
        protected override void onBtnRestart(CmdTouchWndBegins _tch)
        {
            // Touches are dropped when the button is drawn gray or the ready flag is set.
            if (vis && !isReady)
                                trnsfrm.dispatchEvent<EventDownMenu>(new EventDownMenu());
        }
        /// <summary>
        /// Recolours the Rematch label and icon; an unchanged state returns early and does no
        /// lookups.
        /// </summary>
        public void showStartBut(bool _vis)
        {

            if (vis == _vis)
                return;

            Framework.IGuiTransform restart_tf = trnsfrm.FindGui("tf3");
            restart_tf.guiText.material.color = _vis? black : gray;
            Framework.IGuiTransform restart_b = trnsfrm.FindGui("b3");
            restart_b.guiTexture.color =  _vis? black : gray;
            vis = _vis;
        }
    }

    /// <summary>
    /// Bottom bar after a win: the left zone shares the win, the middle opens the shop, and Next
    /// chooses between EventDownMenu, the start screen and the lobby from the player's rank.
    /// </summary>
    public class WinDownBar : MenuDownBar
    {
        public WinDownBar(uint _z) :
            base(BehaviourScript.get().prefabWinDownbar, _z)
        {
            // Runs before the label texts are set; it also hides the second share caption tf1b.
            placeShareNorm();

            Framework.IGuiTransform exit_tf = trnsfrm.FindGui("tf1");
            exit_tf.guiText.text = GameLocalize.GetText("Share");

            Framework.IGuiTransform shop_tf = trnsfrm.FindGui("tf2");
            shop_tf.guiText.text = GameLocalize.GetText("Shop");

            Framework.IGuiTransform restart_tf = trnsfrm.FindGui("tf3");
            restart_tf.guiText.text = GameLocalize.GetText("Next");
            // A missing CmdRank counts as level 0, and only then does the bar subscribe to the
            // next CmdRank so onCmdRank can set bAfterTutorial.
            int curLevel = 0;

            if (CmdRank.get() != null)
            {
                curLevel = CmdRank.get().getLevel();
            }

            if (curLevel == 0)
            {
                FW.addCmdListener<CmdRank>(onCmdRank);
            }

        }

        private void placeShareReward()
        {
            float k = WndSizes.getDownBarRatio() / WndSizes.sh;
            Framework.IGuiTransform exit_tf = trnsfrm.FindGui("tf1");
            exit_tf.localPosition = MyVector2.set(0.17f, 0 + 22 * k, CoordSpace.CS_VIEWPORT);


            Framework.IGuiTransform shareImgTf = trnsfrm.FindGui("b1");
            shareImgTf.localPosition = MyVector2.set(0.17f, 0 + 110 * k, CoordSpace.CS_VIEWPORT);


            Framework.IGuiTransform shareTf = trnsfrm.FindGui("tf1b");
            shareTf.guiText.fontSize = (int)(30 * WndSizes.getDownBarRatio());
            shareTf.guiText.material.color = new Color(0, 0, 0);
            shareTf.localPosition = MyVector2.set(0.17f, 0 * k, CoordSpace.CS_VIEWPORT);
            shareTf.guiText.text = GameLocalize.GetText("Share2");
        }

        private void placeShareNorm()
        {
            // k turns scaled design units into a viewport fraction of the height: the down-bar
            // ratio divided by WndSizes.sh.
            float k = WndSizes.getDownBarRatio() / WndSizes.sh;

            Framework.IGuiTransform exit_tf = trnsfrm.FindGui("tf1");
            exit_tf.localPosition = MyVector2.set(0.17f, 0 + 5 * k, CoordSpace.CS_VIEWPORT);


            Framework.IGuiTransform shareImgTf = trnsfrm.FindGui("b1");
            shareImgTf.localPosition = MyVector2.set(0.17f, 0 + 100 * k, CoordSpace.CS_VIEWPORT);


            Framework.IGuiTransform shareTf = trnsfrm.FindGui("tf1b");
            shareTf.guiText.enabled = false;
        }

        /// <summary>
        /// Handles a single CmdRank: sets bAfterTutorial when it reads level 1 with sub-level 0,
        /// then unsubscribes whatever the values were.
        /// </summary>
        void onCmdRank(CmdRank _cmd)
        {
            if (_cmd.getLevel() == 1 && _cmd.getLevelSec() == 0)
            {
                bAfterTutorial = true;
            }

            FW.removeCmdListener<CmdRank>(onCmdRank);
        }

        //функция вызова кнопки поделиться
        protected override void onBtnExit(CmdTouchWndBegins _tch)
        {
            SocialShare.get().shareWin();
        }

        //функция вызова магазина
        protected override void onBtnSkip(CmdTouchWndBegins _tch)
        {
            FW.dispatchCmd(CmdShopOfPropsOpen.init());
        }

        /// <summary>
        /// Set by onCmdRank and cleared on each Next press that reaches the state switch, so it
        /// routes to the start screen at most once per setting.
        /// </summary>
        bool bAfterTutorial = false;
        //функция перезапуска игры
        protected override void onBtnRestart(CmdTouchWndBegins _tch)
        {
            // The rank is read again on each press: level 0, or no rank, raises EventDownMenu for
            // the owner to handle; otherwise the state goes to START_SCR once after the level 1,
            // sub-level 0 rank, and to LOBBY_SCR in every other case.
            int curLevel = 0;

            if (CmdRank.get() != null)
            {
                curLevel = CmdRank.get().getLevel();
            }

            if (curLevel == 0)
            {
                trnsfrm.dispatchEvent<EventDownMenu>(new EventDownMenu());
            }
            else
            {
                if (bAfterTutorial)
                {
                    FW.dispatchCmd(CmdQGameStateSet.init(GameState.START_SCR));
                }
                else
                {
                    FW.dispatchCmd(CmdQGameStateSet.init(GameState.LOBBY_SCR));
                }
                bAfterTutorial = false;
            }
        }

    }

    //==================================================================================================================
    //  MenuGameLoose
    //==================================================================================================================
    public class MenuGameLoose : Window, IRemovedFromStage
    {
        private float topBarHeight;
        private float downBarHeight;
        /// <summary>
        /// After positioning this refers to titleTf, not statusText, because the field is
        /// reassigned; setText writes the loss or draw title through it.
        /// </summary>
        private Framework.IGuiTransform txt;
        
        //==================================================================================================================
        //      constructor
        //==================================================================================================================
        public MenuGameLoose(uint _z) :
            base(BehaviourScript.get().prefabMenuGameLoose, 0, _z)
        {
            topBarHeight = WndSizes.getGameTopBarHeight();
            downBarHeight = WndSizes.getDownBarHeight();
            positioning();
        }

        /// <summary>
        /// Shows the status line in white and picks the title, LooseTitle when _loose is true and
        /// DrawTitle otherwise; it relies on txt, which positioning sets during construction.
        /// </summary>
        public void setText(string _statusText, bool _loose)
        {
            Framework.IGuiText statusText = trnsfrm.FindGui("statusText").guiText;
            statusText.material.color = Color.white;
            statusText.text = _statusText;
            
            if(_loose){
                txt.guiText.text = GameLocalize.GetText("LooseTitle");
            }else{
                txt.guiText.text = GameLocalize.GetText("DrawTitle");
            }
            
        }

        private void positioning()
        {
            float FW = Screen.width;
            float FH = Screen.height;
            // The ratio fits a 514-unit-tall design into the height left between the bars; a
            // 768-pixel screen with bars of 100 and 110 gives 558 / 514, about 1.09.
            float availableHeight = FH - topBarHeight - downBarHeight;
            float winH = 514;

            float ratio = availableHeight / winH;

            float k1 = ratio / FW;
            float k2 = ratio / FH;

            Framework.IGuiTransform pnl = trnsfrm.FindGui("menu_back");
            // The design rect is centred on x and extends 269 units down from the origin; it is
            // scaled and then handed to the seven-slice placer.
            Rect rect = new Rect(-291, -269, 582, 269);        // 291 берется из исходной текстуры (там отступы по 8 слева и справа)
            UsefulFunc.scaleRect2(ref rect, ratio);
            Slice7Scale.placeItemBack(pnl, ref rect, "menu");

            float X_CENTER = 0.5f;
            // Y_TOP is 35 scaled units below the top bar, given as a viewport fraction measured
            // from the bottom.
            float Y_TOP = 1 - (topBarHeight + 35 * ratio) / FH;
            pnl.localPosition = MyVector2.set(X_CENTER, Y_TOP);

            Framework.IGuiTransform stickers = trnsfrm.FindGui("fail_ico");
            UsefulFunc.scaleRect(stickers.guiTexture, ratio);
            // Child offsets are design units times the ratio, divided by width or height to become
            // viewport fractions.
            stickers.localPosition = MyVector2.set(X_CENTER - 215 * ratio / FW, Y_TOP - 140 * k2);

            txt = trnsfrm.FindGui("statusText");
            txt.guiText.fontSize = (int)(40 * ratio);
            txt.localPosition = MyVector2.set(X_CENTER - 155 * ratio / FW, Y_TOP - 100 * k2);

            txt = trnsfrm.FindGui("titleTf");
            txt.guiText.fontSize = (int)(60 * ratio);
            txt.localPosition = MyVector2.set(X_CENTER, Y_TOP - 30 * k2);
            // The title colour is light blue, and the default title text set here is replaced by
            // setText.
            txt.guiText.material.color = new Color(0.6484375f, 0.9140625f, 0.99609375f);

            txt.guiText.text = GameLocalize.GetText("LooseTitle");
        }

        //=========================================================
        // now after remove all win elements they just cleared from memory
        //==========================================================

        public void onRemovedFromStage()
        {
            trnsfrm.hasParent = false;
        }

    }

    /// <summary>
    /// Win panel: positioning lays out three reward rows and a total row, and setContent fills the
    /// third row's caption and starts a fresh count-up animation.
    /// </summary>
    public class MenuGameWin : Window, IRemovedFromStage
    {
        /// <summary>
        /// Count-up for the current reward; it is replaced on each setContent and destroyed when
        /// the window leaves the stage.
        /// </summary>
        MenuWinAnim menuWinAnim;
        private float downBarHeight;
        private float topBarHeight;
        /// <summary>
        /// Height scale computed in positioning and passed to MenuWinAnim for its text and coin
        /// offsets.
        /// </summary>
        private float ratioWindow;
        public MenuGameWin(uint _z) :
            base(BehaviourScript.get().prefabMenuGameWin, 0, _z)
        {
            topBarHeight = WndSizes.getGameTopBarHeight();
            downBarHeight = WndSizes.getDownBarHeight();
            positioning();
        }



        /// <summary>
        /// Builds the third row's caption from the Win3 text, the bonus count and a plural word
        /// chosen by NumForm for points, shots or balls; STATE_POINTS2 puts the rounds word before
        /// the count instead, and any other type leaves only the Win3 text and a space.
        /// </summary>
        public void setContent(QuestInfoType _bonusType, int _bonusCount, int _n1, int _n2, int _n3)
        {
            Framework.IGuiText t3 = trnsfrm.FindGui("rewardTf3").guiText;
            string str = GameLocalize.GetText("Win3") + " ";
            if (_bonusType == QuestInfoType.STATE_POINTS)
            {
                str += _bonusCount;
                str += " " + NumForm.getNumForm(_bonusCount, GameLocalize.GetText("bpoints1"), GameLocalize.GetText("bpoints2"), GameLocalize.GetText("bpoints5"));
            }
            else if (_bonusType == QuestInfoType.STATE_SHOOTS)
            {
                str += _bonusCount;
                str += " " + NumForm.getNumForm(_bonusCount, GameLocalize.GetText("bshots1"), GameLocalize.GetText("bshots2"), GameLocalize.GetText("bshots5"));
            }
            else if (_bonusType == QuestInfoType.STATE_VS || _bonusType == QuestInfoType.STATE_8KA)
            {
                str += _bonusCount;
                str += " " + NumForm.getNumForm(_bonusCount, GameLocalize.GetText("bballs1"), GameLocalize.GetText("bballs2"), GameLocalize.GetText("bballs5"));
            }
            else if (_bonusType == QuestInfoType.STATE_POINTS2)
            {
                str += " " + GameLocalize.GetText("brounds") + " ";
                str += _bonusCount;
            }

            t3.text = str;

            // The previous animation is destroyed first so its counters and pause tween stop;
            // destroy also dispatches CmdDisplayCash.
            if (menuWinAnim != null)
            {
                menuWinAnim.destroy();
            }

            menuWinAnim = new MenuWinAnim(trnsfrm, ratioWindow);
            menuWinAnim.showReward(_n1, _n2, _n3);
        }

        private void positioning()
        {
            float FW = Screen.width;
            float FH = Screen.height;
            float availableHeight = FH - topBarHeight - downBarHeight;
            float winH = 514;

            ratioWindow = availableHeight / winH;

            Framework.IGuiTransform pnl = trnsfrm.FindGui("menu_back");
            // Same panel as the loss window but 299 units tall, 30 more than the loss panel's 269.
            Rect rect = new Rect(-291, -299, 582, 299);        // 291 берется из исходной текстуры (там отступы по 8 слева и справа)
            UsefulFunc.scaleRect2(ref rect, ratioWindow);
            Slice7Scale.placeItemBack(pnl, ref rect, "menu");

            const float X_CENTER = 0.5f;
            float Y_TOP = 1 - (topBarHeight + 35 * ratioWindow) / FH;
            pnl.localPosition = MyVector2.set(X_CENTER, Y_TOP, CoordSpace.CS_VIEWPORT);

            // Rows 1 to 3 step down 46 scaled units each, from 96 for i = 1 to 188 for i = 3; the
            // value sits to the right of the label, and its coin icon is 18 units further left and
            // 13 units lower.
            for (int i = 1; i <= 3; i++)
            {
                Framework.IGuiTransform tf = trnsfrm.FindGui("rewardTf" + i);
                tf.guiText.fontSize = (int)(32 * ratioWindow);
                tf.guiText.text = GameLocalize.GetText("Win" + i);
                tf.localPosition = MyVector2.set(X_CENTER - 230 * ratioWindow / FW, Y_TOP - (50 + i * 46) * ratioWindow / FH, CoordSpace.CS_VIEWPORT);

                Framework.IGuiTransform tf_val = trnsfrm.FindGui("rewardTf" + i + "_val");
                tf_val.guiText.fontSize = (int)(32 * ratioWindow);
                tf_val.localPosition = MyVector2.set(X_CENTER + 210 * ratioWindow / FW, Y_TOP - (50 + i * 46) * ratioWindow / FH, CoordSpace.CS_VIEWPORT);

                tf_val = trnsfrm.FindGui("cash" + i);
                UsefulFunc.scaleRect(tf_val.guiTexture, ratioWindow);
                tf_val.localPosition = MyVector2.set(X_CENTER + 192 * ratioWindow / FW, Y_TOP - (63 + i * 46) * ratioWindow / FH, CoordSpace.CS_VIEWPORT);
            }
            // Row 4 holds the running total at 245 scaled units down, with its coin 13.5 units
            // lower than its value.
            Framework.IGuiTransform tfa = trnsfrm.FindGui("rewardTf4");
            tfa.guiText.fontSize = (int)(32 * ratioWindow);
            tfa.guiText.text = GameLocalize.GetText("Win4");
            tfa.localPosition = MyVector2.set(X_CENTER - 90 * ratioWindow / FW, Y_TOP - 245 * ratioWindow / FH, CoordSpace.CS_VIEWPORT);

            tfa = trnsfrm.FindGui("rewardTf4_val");
            tfa.guiText.fontSize = (int)(32 * ratioWindow);
            tfa.localPosition = MyVector2.set(X_CENTER + 110 * ratioWindow / FW, Y_TOP - 245 * ratioWindow / FH, CoordSpace.CS_VIEWPORT);
            tfa = trnsfrm.FindGui("cash4");
            UsefulFunc.scaleRect(tfa.guiTexture, ratioWindow);
            tfa.localPosition = MyVector2.set(X_CENTER + 95 * ratioWindow / FW, Y_TOP - 258.5f * ratioWindow / FH, CoordSpace.CS_VIEWPORT);

            Framework.IGuiTransform stickers = trnsfrm.FindGui("titleTf");
            stickers.guiText.fontSize = (int)(60 * ratioWindow);
            stickers.localPosition = MyVector2.set(X_CENTER, Y_TOP - 30 * ratioWindow / FH, CoordSpace.CS_VIEWPORT);
            stickers.guiText.material.color = new Color(0.6484375f, 0.9140625f, 0.99609375f);
            stickers.guiText.text = GameLocalize.GetText("WinTitle");
        }

        //=========================================================
        // now after remove all win elements they just cleared from memory
        //==========================================================

        public void onRemovedFromStage()
        {
            // Leaving the stage also ends any running count-up, which dispatches CmdDisplayCash,
            // and clears the reference so a second removal does nothing more.
            trnsfrm.hasParent = false;

            if (menuWinAnim != null)
            {
                menuWinAnim.destroy();
                menuWinAnim = null;
            }
        }
    }

    /// <summary>
    /// Keeps the quest bonus up to date from framework commands and answers CmdBonusValue with the
    /// reward; its fields are reset only by CmdGameModeStartReq, so values seen before a mode start
    /// carry over.
    /// </summary>
    public class BonusCashCalc 
    {
        private int bonusCount;
        private int bonusCash;
        private QuestInfoType bonusType;
        /// <summary>
        /// Viewer's ball group, kept from the last non-black ball type; it decides which side an
        /// 8-ball quest update counts toward.
        /// </summary>
        private BallType vwrBallType;

        
        /// <summary>
        /// Set from the quest rules at mode start and overwritten by every CmdRoundChanged; each
        /// target ball adds 10 coins to the reward.
        /// </summary>
        private int targetBalls;

        /// <summary>
        /// balls1 and balls2 are the two counts compared by STATE_8KA, while balls2 and balls2Max
        /// are used by STATE_VS.
        /// </summary>
        private int balls1;
        private int balls2;
        private int balls2Max;

        bool is1P1Mode = false;//если активен 1+1 режим

        /// <summary>
        /// Current round id from CmdRoundChanged; in 1+1 mode it replaces the quest values.
        /// </summary>
        private int nRound = 0;
        public BonusCashCalc()
        {
            FW.addCmdListener<CmdGameModeStartReq>(onCmdGameModeStartReq);
            FW.addCmdListener<CmdNQuestStateChanged>(onCmdNQuestStateChanged);
            FW.addCmdListener<CmdBonusValue>(onCmdBonusValue);
            FW.addCmdListener<CmdNVwrBallTypeChanged>(onCmdNVwrBallTypeChanged);
            // Each round change updates both the round number and the target ball count.
            FW.addCmdListener<CmdRoundChanged>( _cmd =>
            {
                nRound = _cmd.getRoundId();
                targetBalls = _cmd.getTargetBalls();
            });
        }

        /// <summary>
        /// Writes the reward into the query command: quest cash plus 10 per target ball, or 100 per
        /// round plus 10 per target ball in 1+1 mode. For example, bonusCash 150 with 2 target
        /// balls gives 170, and round 3 with 2 target balls in 1+1 mode gives 320.
        /// </summary>
        private void onCmdBonusValue(CmdBonusValue _cmd)
        {
            if (!is1P1Mode)
            {
                _cmd.setBonusReward(bonusCash  + targetBalls*10);
            }
            else
            {
                _cmd.setBonusReward(nRound*100 + targetBalls * 10);
            }
        }

        /// <summary>
        /// In 1+1 mode the count, cash and type all come from the round: the round number, 100 per
        /// round, and STATE_POINTS2.
        /// </summary>
        public int getBonusCount()
        {
            if (!is1P1Mode)
            {
                return bonusCount;
            }
            else
            {
                return nRound;
            }
        }

        public int getBonusCash()
        {
            if (!is1P1Mode)
            {
                return bonusCash;
            }
            else
            {
                return nRound * 100;
            }
        }


        public QuestInfoType getBonusType()
        {
            if (!is1P1Mode) {
                return bonusType;
            }
            else
            {
                return QuestInfoType.STATE_POINTS2;
            }
        }

        /// <summary>
        /// Stores the quest type and recomputes the count and cash for it; types with no case below
        /// keep the previous count and cash.
        /// </summary>
        private void onCmdNQuestStateChanged(CmdNQuestStateChanged _cmd)
        {
            bonusType = _cmd.getState();
            switch (_cmd.getState())
            {
                case QuestInfoType.STATE_NONE:
                    {
                        bonusCount = 0;
                        bonusCash = 0;
                    }
                    break;
                case QuestInfoType.STATE_BALLS:
                    {
                        bonusCount = 0;
                        bonusCash = 0;
                    }
                    break;
                case QuestInfoType.STATE_POINTS:
                    {
                        // Points: the bonus is the amount over the maximum at one coin each, so
                        // 120 against 100 gives 20 and 20.
                        bonusCount = _cmd.getN() - _cmd.getMax();

                        bonusCash = bonusCount;
                    }
                    break;
                case QuestInfoType.STATE_SHOOTS:
                    {
                        // Shots: each counted shot is worth 50 coins.
                        bonusCount = _cmd.getN();
                        bonusCash = bonusCount * 50;
                    }
                    break;
                case QuestInfoType.STATE_VS:
                    {

                        // Only updates tagged "right" change the stored counts, while others just
                        // recompute from the last stored values; 7 against a maximum of 10 gives a
                        // bonus of 3 and 150 coins.
                        if (_cmd.getPos() == "right")
                        {
                            balls2 = _cmd.getN();
                            balls2Max = _cmd.getMax();
                        }

                        bonusCount = balls2Max - balls2;

                        bonusCash = bonusCount * 50;
                    }
                    break;
                case QuestInfoType.STATE_8KA:
                    {

                        // && binds tighter than ||, so the count goes to balls2 for a stripe tag
                        // with a monochromatic viewer or a solid tag with a dichromatic viewer,
                        // and to balls1 otherwise; the bonus is balls1 minus balls2 at 50 coins
                        // each.
                        if (_cmd.getPos() == "stripe" && vwrBallType == BallType.MONOCHROMATIC || _cmd.getPos() == "solid" && vwrBallType == BallType.DICHROMATIC)
                        {
                            balls2 = _cmd.getN();
                        }
                        else
                        {
                            balls1 = _cmd.getN();
                        }

                        bonusCount = balls1 - balls2;

                        bonusCash = bonusCount * 50;
                    }
                    break;
            }

            // A negative result from any case resets both values to zero, so 90 against 100 points
            // yields no bonus rather than -10.
            if (bonusCount < 0 || bonusCash < 0)
            {
                bonusCount = 0;
                bonusCash = 0;
            }
        }

        private void onCmdNVwrBallTypeChanged(CmdNVwrBallTypeChanged _cmd)
        {
            // Black-ball types are ignored, so the group chosen earlier stays in vwrBallType.
            if (_cmd.getBallType() != BallType.BLACK && _cmd.getBallType() != BallType.OPP_BLACK)
            {
                vwrBallType = _cmd.getBallType();
            }
        }

        public int getTargetBalls() {
            return targetBalls;
        }

        /// <summary>
        /// Clears the counts and target at each mode start. 1+1 mode stops here with targetBalls at
        /// 0 until a CmdRoundChanged arrives, and other modes read targetBall from the quest rules
        /// for the mode's parent, id, progress and complexity.
        /// </summary>
        private void onCmdGameModeStartReq(CmdGameModeStartReq _cmd)
        {
            GameMode mode = _cmd.getMode();

            balls1 = 0;
            balls2 = 0;
            balls2Max = 0;
            targetBalls = 0;
            is1P1Mode = mode.getID() == GameMode.ID_1P1;
            if (mode.getID() == GameMode.ID_1P1) {
                //1+1
                
                return;
            }

            QuestRulesDesc limits = MelviNix.QuestRulesInfo.getQuestRules(mode.getParent().getID(), mode.getID(), mode.getProgress(), mode.getComplexity());
            targetBalls = limits.targetBall;
        }
    }

    /// <summary>
    /// Query command that listeners such as BonusCashCalc fill in through setBonusReward; init
    /// returns get() when it is non-null and builds a new command only otherwise.
    /// </summary>
    public class CmdBonusValue : CmdSingleton<CmdBonusValue>
    {
        private int bonusReward = 0;
        public CmdBonusValue() { }

        public static CmdBonusValue init()
        {
            return get() ?? new CmdBonusValue();
        }

        public void setBonusReward(int _reward) {
            bonusReward = _reward;
        }
        public int getBonusReward() {
            return bonusReward;
        }
    }

    /// <summary>
    /// Command with no payload, dispatched by MenuWinAnim when the count-up ends and when it is
    /// destroyed; init reuses get() when it returns an instance.
    /// </summary>
    public class CmdDisplayCash : CmdSingleton<CmdDisplayCash>
    {

        public CmdDisplayCash() { }

        public static CmdDisplayCash init()
        {
            return get() ?? new CmdDisplayCash();
        }
    }

    /// <summary>
    /// Counts the reward rows up in sequence through completion callbacks: row 1, then row 2, then
    /// row 3 if it is non-zero, with the total row following each step, and finally a short pause
    /// before CmdDisplayCash.
    /// </summary>
    public class MenuWinAnim
    {
        NumericTextAnim2 anim1;
        NumericTextAnim2 anim2;
        NumericTextAnim2 anim3;
        NumericTextAnim2 anim4;
        IWndTransform menu;
        Int32 n1, n2, n3;
        public MenuWinAnim(IWndTransform _menu, float _ratio)
        {
            menu = _menu;
            // Each counter drives a value text and its coin icon, with its -15 and -14 offsets
            // scaled by the window ratio like the rest of the layout.
            anim1 = new NumericTextAnim2(menu.FindGui("rewardTf1_val").guiText, menu.FindGui("cash1"), _ratio, -15 * _ratio, -14 * _ratio);
            anim2 = new NumericTextAnim2(menu.FindGui("rewardTf2_val").guiText, menu.FindGui("cash2"), _ratio, -15 * _ratio, -14 * _ratio);
            anim3 = new NumericTextAnim2(menu.FindGui("rewardTf3_val").guiText, menu.FindGui("cash3"), _ratio, -15 * _ratio, -14 * _ratio);
            anim4 = new NumericTextAnim2(menu.FindGui("rewardTf4_val").guiText, menu.FindGui("cash4"), _ratio, -15 * _ratio, -14 * _ratio);
        }

        /// <summary>
        /// Sets all four counters to 0 at once, shows or hides row 3 depending on whether n3 is
        /// zero, and starts row 1 and the total together. For n1 = 100, n2 = 50 and n3 = 0, the
        /// total reads 100, then 150, and row 3 stays hidden.
        /// </summary>
        public void showReward(Int32 _n1,Int32 _n2,Int32 _n3)
        {
            n1 = _n1;
            n2 = _n2;
            n3 = _n3;

            anim1.setVal(0, 0, null);
            anim2.setVal(0, 0, null);
            anim3.setVal(0, 0, null);
            anim4.setVal(0, 0, null);

            if (n3 != 0)
            {
                menu.FindGui("rewardTf3_val").guiText.enabled = true;
                menu.FindGui("rewardTf3").guiText.enabled = true;
                menu.FindGui("cash3").guiTexture.enabled = true;
            }
            else
            {
                menu.FindGui("rewardTf3_val").guiText.enabled = false;
                menu.FindGui("rewardTf3").guiText.enabled = false;
                menu.FindGui("cash3").guiTexture.enabled = false;
            }

            anim1.setVal(n1, 0.8f, onComplete1, 0);
            anim4.setVal(n1, 0.8f);
            SoundService.get().playSound("Coins");
        }
        /// <summary>
        /// Runs when row 1 finishes: row 2 counts to n2 and the total to n1 + n2, each passed 0.4
        /// as the last argument, the same value the coin sound gets.
        /// </summary>
        void onComplete1(object _p = null)
        {
            anim2.setVal(n2, 0.8f, onComplete2, 0.4f);
            anim4.setVal(n1 + n2, 0.8f, null, 0.4f);
            SoundService.get().playSound("Coins", null, 0.4f);
        }
        void onComplete2(object _p = null)
        {
            // With no third reward, the row-3 step is skipped and the pause starts at once.
            if (n3 == 0)
            {
                onComplete3(null);
                return;
            }
            anim3.setVal(n3, 0.8f, onComplete3, 0.4f);
            anim4.setVal(n1 + n2 + n3, 0.8f, null, 0.4f);
            SoundService.get().playSound("Coins", null, 0.4f);
        }
        void onComplete3(object _p = null)
        {
            // This tween goes from 0 to 0 over 0.4 seconds and onUpdate is empty, so it changes
            // nothing and only delays onComplete4; destroy removes it through its onUpdate
            // callback.
            Tweener.addTween(new TweenParams(0, 0, 0.4f, Framework.Tweener.Transition.Type.LINEAR, onUpdate, null, onComplete4, null));
        }
        void onUpdate(float _val, object _p = null)
        {
        }
        /// <summary>
        /// End of the sequence: announces the final cash display and plays the coin sound once
        /// more.
        /// </summary>
        void onComplete4(object _p = null)
        {
            FW.dispatchCmd(CmdDisplayCash.init());
            SoundService.get().playSound("Coins");
        }

        /// <summary>
        /// Dispatches CmdDisplayCash before stopping the counters, so the cash display is announced
        /// even when the sequence is cut short; the pause tween is removed as well.
        /// </summary>
        public void destroy() {
           
            FW.dispatchCmd(CmdDisplayCash.init());

            anim1.stopAnim();
            anim2.stopAnim();
            anim3.stopAnim();
            anim4.stopAnim();

            Tweener.removeTween(onUpdate);
        }

    }
    //==================================================================================================================
    //      the end 
    //==================================================================================================================
}//end of namespace
