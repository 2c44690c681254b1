/*
 * Shows the viewer and opponent in the PvP top bar: their names, photos, flags, and a glow that
 * marks whose turn it is. positioning lays out the widgets and picks up the viewer's name and
 * flag, then the constructor asks the social service for each known player's profile and photo.
 * Loaded data returns through the two onDataLoaded overloads, keyed by the alias "viewer" or
 * "opponent". Commands keep the display current: newly loaded ids start new loads, a turn start
 * moves and fades in the glow, flag changes swap flag textures, and returning to the lobby clears
 * the opponent.
 */
using UnityEngine;
using Framework;
using com.renvoto.social;
using com.renvoto.baselib.datacenter;
using Framework.Tweener;
using Bill.Game;
using Game;

namespace GuiView
{
    public class PvpUsersCont : IDataLoaded<ISocialPhoto>, IDataLoaded<ISocialProfile>
    {
        protected IWndTransform pWnd;
        protected IGuiText tOppName;
        protected IGuiText tVwrName;

        protected IGuiTransform vwrPhoto;
        protected IGuiTransform oppPhoto;

        protected IGuiTransform vwrFlag;
        protected IGuiTransform oppFlag;

        /// <summary>
        /// Opaque white, applied as the tint of the opponent's photo once it loads.
        /// </summary>
        protected Color col = new Color(1, 1, 1, 1);
        /// <summary>
        /// Colour of the glow texture; only its alpha changes, driven by the tween callbacks.
        /// </summary>
        protected Color glowCol = new Color(1, 1, 1, 1);
        protected float ratio;

        protected IGuiTransform userGlow;
        /// <summary>
        /// Viewport centres of the viewer's (pos1) and opponent's (pos2) photos, set in positioning
        /// and reused by the glow and flag placement.
        /// </summary>
        protected MyVector2 pos1;
        protected MyVector2 pos2;

        public PvpUsersCont(IWndTransform _pWnd)
        {
            pWnd = _pWnd;
            // positioning has to come before loadInfo, because loadInfo writes to the photo
            // widgets that positioning looks up.
            positioning();

            string viewerQID = SocialScript.get().getQID();
            string opponentQID = SocialScript.get().getOppQID();

            // An empty id means that side is not known yet; its profile is then loaded later from
            // CmdQidLoaded.
            if (viewerQID != string.Empty)
            {
                loadInfo(viewerQID, "viewer");
            }
            
            if (opponentQID != string.Empty)
            {
                loadInfo(opponentQID, "opponent");
            }

            FW.addCmdListener<CmdQidLoaded>(onCmdQidLoaded);
            FW.addCmdListener<CmdQGameStateSet>(onVwrLeft);
            // The glow moves to the viewer's photo when the turn is the viewer's and to the
            // opponent's photo otherwise.
            FW.addCmdListener<CmdNTurnBegins>((CmdNTurnBegins _cmd) => {   
                setGlow(_cmd.getIsTurnOnViewer());
            });
        }

        private void onCmdQidLoaded(CmdQidLoaded _cmd)
        {
            loadInfo(_cmd.getQid(), _cmd.getAlias());
        }

        private void loadInfo(string _qid, string _alias)
        {
            // The photo stays hidden until the matching onDataLoaded delivers a texture. An alias
            // other than "viewer" or "opponent" hides nothing, and its results are ignored.
            if (_alias == "viewer")
            {
                vwrPhoto.guiTexture.enabled = false;
            }
            else if (_alias == "opponent")
            {
                oppPhoto.guiTexture.enabled = false;
            }

            // The alias is passed along with this object as the callback, so the replies can be
            // matched to the right side.
            ISocialServiceInstance.get().loadProfile(_qid, _alias, this);
            ISocialServiceInstance.get().loadPhoto(_qid, _alias, this);
        }

        public void onDataLoaded(string dataId, string dataAlias, ISocialProfile data)
        {
            // Setting a name also moves that side's flag, since the flag is placed from the
            // rendered width of the name.
            if (dataAlias == "opponent")
            {
                if (tOppName != null)
                {
                    tOppName.text = data.getFullname();
                    updateOpponentFlagPosition();
                }
            }
            else if (dataAlias == "viewer")
            {
                if (tVwrName != null)
                {
                    tVwrName.text = data.getFullname();
                    updateVwrFlagPosition();
                }
            }
        }

        public void onDataLoaded(string dataId, string dataAlias, ISocialPhoto data)
        {
            if (dataAlias == "opponent")
            {
                oppPhoto.guiTexture.texture = data.getTexture();
                oppPhoto.guiTexture.enabled = true;
                // Only the opponent's photo gets a tint; the viewer's keeps whatever colour its
                // texture already has.
                oppPhoto.guiTexture.color = col;
            }
            else if (dataAlias == "viewer")
            {
                vwrPhoto.guiTexture.texture = data.getTexture();
                vwrPhoto.guiTexture.enabled = true;
            }
        }

        private void onVwrLeft(CmdQGameStateSet _cmd)
        {
            // Only the lobby state reacts: the opponent's photo and name are cleared, and the
            // opponent's flag is left as it is.
            if (_cmd.getState() == GameState.LOBBY_SCR)
            {
                oppPhoto.guiTexture.enabled = false;
                if (tOppName != null)
                {
                    tOppName.text = string.Empty;
                }
            }
        }

        private void setGlow(bool _bIsVwr)
        {
            userGlow.localPosition = _bIsVwr ? pos1 : pos2;
            // Any fade still running is removed first so that a new turn restarts the glow rather
            // than running two tweens together.
            Tweener.removeTween(onGlow);
            // The fade runs in three steps chained by completion callbacks: alpha 0 to 1, then 1
            // to 0.4 (onPhase1), then 0.4 back to 1 (onPhase2), each step 0.4 long.
            Tweener.addTween(new TweenParams(0.0f, 1.0f, 0.4f, Transition.Type.LINEAR, onGlow, null, onPhase1));
        }
        
        private void onGlow(float _val, object _param = null)
        {
            glowCol.a = _val;
            userGlow.guiTexture.color = glowCol;
        }

        private void onPhase1(object _param = null)
        {
            Tweener.addTween(new TweenParams(1.0f, 0.4f, 0.4f, Transition.Type.LINEAR, onGlow, null, onPhase2));
        }

        private void onPhase2(object _param = null)
        {
            Tweener.addTween(new TweenParams(0.4f, 1.0f, 0.4f, Transition.Type.LINEAR, onGlow));
        }

        protected void onCmdFlagChanged(CmdFlagChanged _cmd)
        {
            if (_cmd.getFlagIsVwr())
            {
                vwrFlag.guiTexture.texture = FlagsPlus.get().getFlag(_cmd.getFlagId());
            }
            else
            {
                string id = _cmd.getFlagId();
                
                // An empty flag id hides the opponent's flag instead of loading a texture.
                if (id == string.Empty)
                {
                    oppFlag.guiTexture.enabled = false;
                    return;
                }

                oppFlag.guiTexture.enabled = true;
                oppFlag.guiTexture.texture = FlagsPlus.get().getFlag(id);
            }
        }

        /// <summary>
        /// This method also registers the CmdFlagChanged listener, so an override that skips the
        /// base call loses flag updates.
        /// </summary>
        virtual protected void positioning()
        {
            ratio = WndSizes.getGameTopBarRatio();
            float topBarH = WndSizes.getGameTopBarHeight();
            float screenH = Screen.height;
            float screenW = Screen.width;

            // shift is the photo's offset from the centre and shiftX the name's. With ratio 1 and
            // screen width 1000, the photos sit at 0.5 ∓ 0.15 and the names at 0.5 ∓ 0.259.
            float tfVwrShift = 109.0f * ratio / screenW;
            float shift = 150.0f * ratio / screenW;
            float shiftX = shift + tfVwrShift;

            tVwrName = pWnd.FindGui("tfVwrName").guiText;
            tVwrName.trnsfrm.localPosition = MyVector2.set(0.5f - shiftX, 1.0f - 8.0f * ratio / screenH);
            tVwrName.fontSize = (int)(40.0f * ratio);
            // The name from the auth viewer is shown at once; a later profile load overwrites it.
            if (Gameplus.getAuth() != null && Gameplus.getAuth().getViewer() != null)
                tVwrName.text = Gameplus.getAuth().getViewer().getDisplayName();

            tOppName = pWnd.FindGui("tfOppName").guiText;
            tOppName.trnsfrm.localPosition = MyVector2.set(0.5f + shiftX, 1.0f - 8.0f * ratio / screenH);
            tOppName.fontSize = (int)(40.0f * ratio);

            pos1 = new MyVector2(0.5f - shift, 1.0f - 40.0f * ratio / screenH, CoordSpace.CS_VIEWPORT);
            IGuiTransform vwrPhotoCont = pWnd.FindGui("vwrPhotoCont");
            vwrPhotoCont.guiTexture.sizes = MyVector2.set(68 * ratio, 68 * ratio, CoordSpace.CS_SCREEN);
            vwrPhotoCont.localPosition = pos1;
            vwrPhoto = pWnd.FindGui("vwrPhoto");
            vwrPhoto.guiTexture.sizes = MyVector2.set(66 * ratio, 66 * ratio, CoordSpace.CS_SCREEN);
            vwrPhoto.localPosition = pos1;
            vwrPhoto.guiTexture.enabled = false;

            pos2 = new MyVector2(0.5f + shift, 1.0f - 40.0f * ratio / screenH, CoordSpace.CS_VIEWPORT);
            IGuiTransform oppPhotoCont = pWnd.FindGui("oppPhotoCont");
            oppPhotoCont.guiTexture.sizes = MyVector2.set(68 * ratio, 68 * ratio, CoordSpace.CS_SCREEN);
            oppPhotoCont.localPosition = pos2;
            
            oppPhoto = pWnd.FindGui("oppPhoto");
            oppPhoto.guiTexture.sizes = MyVector2.set(66 * ratio, 66 * ratio, CoordSpace.CS_SCREEN);
            oppPhoto.localPosition = pos2;
            oppPhoto.guiTexture.enabled = false;

            vwrFlag = pWnd.FindGui("vwrFlag");
            Shared.UsefulFunc.scaleRect(vwrFlag.guiTexture, ratio * 0.75f);

            oppFlag = pWnd.FindGui("oppFlag");
            Shared.UsefulFunc.scaleRect(oppFlag.guiTexture, ratio * 0.75f);

            string vwrFlagId = FlagsPlus.get().getViewerFlag();
            vwrFlag.guiTexture.texture = FlagsPlus.get().getFlag(vwrFlagId);

            oppFlag.guiTexture.enabled = false;
            FW.addCmdListener<CmdFlagChanged>(onCmdFlagChanged);

            // This position is the opponent flag's default; updateOpponentFlagPosition replaces it
            // once a name has loaded.
            oppFlag.localPosition = MyVector2.set(pos2.x + 266 * ratio / screenW, 1.0f - 26 * ratio / screenH);

            userGlow = pWnd.FindGui("glow");
            userGlow.guiTexture.sizes = MyVector2.set(85 * ratio, 85 * ratio, CoordSpace.CS_SCREEN);
            userGlow.localPosition = pos1;
        }

        public void updateFlagsPos()
        {
            updateVwrFlagPosition();
            updateOpponentFlagPosition();
        }

        private void updateOpponentFlagPosition()
        {
            if(tOppName == null) return;

            // In screen pixels the flag sits 140 scaled pixels beyond the end of the name, outward
            // from the photo's centre; the viewer's version mirrors this to the left.
            oppFlag.localPosition = MyVector2.set(pos2.x * WndSizes.sw + tOppName.GetScreenRect().width + 140.0f * ratio
                , WndSizes.sh - 26 * ratio, CoordSpace.CS_SCREEN);
        }

        private void updateVwrFlagPosition()
        {
            if (tVwrName == null) return;

            vwrFlag.localPosition = MyVector2.set(pos1.x * WndSizes.sw - tVwrName.GetScreenRect().width - 140.0f * ratio
                , WndSizes.sh - 26 * ratio, CoordSpace.CS_SCREEN);
        }
    }
}
