/*
 * WinUserContainer shows one player at the end of a PvP round: photo, name, flag, an animated
 * winner label and at most one tip reading Ready or Left. Sizes come from WndSizes.getWinUserRatio
 * and are applied once in positioning(), which also caches the text and texture handles that the
 * other methods use. WinTipGui is that tip, placed a fixed scaled distance from the container.
 */
using System;
using UnityEngine;

using Shared;
using Framework;
using Framework.Tweener;

namespace GuiView 
{

public class WinUserContainer : Window, IRemovedFromStage
{
    private IGuiText nameText;
    private IGuiText winText;
    private IGuiTexture photoTex;
    private IGuiTexture flagTex;
    private UnityEngine.Color col = new UnityEngine.Color(1,1,1,1);
    private WinTipGui tip;
    private float ratio;

    public WinUserContainer(uint _z)
        : base(BehaviourScript.get().prefabWinUser, 0, _z)
    {
        positioning();
    }

    public void  setName4(string _name)
    {
        nameText.text = _name;
        // Resets the photo tint, undoing the grey applied by showLeft.
        photoTex.color = new UnityEngine.Color(1,1,1,1);
    }

    public void  setPhoto(Texture2D _photo)
    {
        // A null photo hides the photo texture and leaves the previous texture assigned.
        photoTex.enabled = _photo != null;
        if (_photo != null)
        {
            photoTex.texture = _photo;
        }
    }

    public void  showWin()
    {
        // The label starts transparent and waits 0.5 s; then, over 0.5 s, onUpdate fades it in
        // while shrinking it.
        Tweener.addTween(new TweenParams(0,1, 0.5f, Transition.Type.EASE_IN_SINE, onUpdate)
        .setDelay(0.5f));
        col.a = 0;
        winText.material.color = col;
        winText.enabled = true;
    }

    private void  onUpdate(float _val, object _params = null)
    {
        // s runs from 3 down to 1, so the font goes from 120 * ratio to 40 * ratio. At _val 0.5 it
        // is 80 * ratio.
        float s = 1 + (1-_val)*2;
        winText.fontSize = (int)(40 * ratio * s);
        col.a = _val;
        winText.material.color = col;
    }

    public void  showReady()
    {
        if (tip != null)
        {
            // Any existing tip is destroyed first, so at most one tip is attached at a time.
            tip.destroy();
        }
        tip = new WinTipGui("WinTip", ratio);
        tip.setText(PvpLocalize.GetText("Ready"));
        GuiTransformService.setParent(tip, trnsfrm);
    }

    public void  showLeft()
    {
        // The photo is greyed to mark a player who left; setName4 restores it.
        photoTex.color = new UnityEngine.Color(0.34f,0.34f,0.34f,1);
        if (tip != null)
        {
            tip.destroy();
        }
        tip = new WinTipGui("WinTip", ratio);
        tip.setText(PvpLocalize.GetText("Left"));
        GuiTransformService.setParent(tip, trnsfrm);
    }

    public void  clearTips()
    {
        if (tip != null)
        {
            tip.destroy();
            tip = null;
        }
    }

    public void  setFlagTex(string _flagId)
    {
        // An empty id disables the flag texture instead of looking up a flag.
        if (_flagId == string.Empty)
        {
            this.flagTex.enabled = false;
        }
        else
        {
            this.flagTex.enabled = true;
            this.flagTex.texture = FlagsPlus.get().getFlag(_flagId);
        }
    }

    private void  positioning()
    {
        float w = Screen.width;
        float h = Screen.height;

        ratio = WndSizes.getWinUserRatio();

        IGuiTexture nodePhotoCont = trnsfrm.FindGui("photoCont").guiTexture;
        nodePhotoCont.sizes = MyVector2.set(128 * ratio, 128 * ratio, CoordSpace.CS_SCREEN);
        photoTex = trnsfrm.FindGui("photo").guiTexture;
        photoTex.sizes = MyVector2.set(106 * ratio, 106 * ratio, CoordSpace.CS_SCREEN);

        nameText = trnsfrm.FindGui("tfName").guiText;
        nameText.text = "Player";
        nameText.fontSize = (int)(20 * ratio);
        nameText.trnsfrm.localPosition = MyVector2.set(0, -60 * ratio, CoordSpace.CS_SCREEN);
        
        winText = trnsfrm.FindGui("tfWinner").guiText;
        winText.enabled = false;
        winText.text = "WINNER";
        winText.fontSize = (int)(40 * ratio);
        winText.trnsfrm.localPosition = MyVector2.set(0, -80 * ratio, CoordSpace.CS_SCREEN);

        flagTex = trnsfrm.FindGui("flag").guiTexture;
        UsefulFunc.scaleRect(flagTex, ratio * 0.75f);
        flagTex.trnsfrm.localPosition = MyVector2.set(54 * ratio, -59 * ratio, CoordSpace.CS_SCREEN);
    }

    public void  onRemovedFromStage()
    {
        winText.enabled = false;
        // Stopping the tween keeps onUpdate from touching the label after removal. The tip is
        // destroyed and its reference dropped.
        Tweener.removeTween(onUpdate);
        trnsfrm.hasParent = false;
        if (tip != null)
        {
            tip.destroy();
        }
        tip = null;
    }
};

public class WinTipGui : GuiTransform
{
    private float x1;
    private float y1;
    private float ratio;

    public WinTipGui(string _name, float _ratio)
        : base(TutorialScript.get().prefabShopTip, null, _name)
    {
        this.ratio = _ratio;

        // The tip sits 70 scaled pixels above the container, stored as a fraction of screen
        // height, with an x offset of zero.
        x1 = 0 * _ratio / Screen.width;
        y1 = 70 * _ratio / Screen.height;
    }

    public void  setText(string _str)
    {
        SimpleTip.placeTutorial(this, x1, y1, this.ratio, _str, TipType.TIP_DOWN, TipType.TIP_RIGHT, false);
    }
};

} // namespace GuiView
