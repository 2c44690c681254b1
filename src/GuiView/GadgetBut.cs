/*
 * GadgetBut is one on-screen button for a gadget id. Touching it opens the gadget shop when the
 * count is zero. Otherwise, once per show(), it sends an EventButPressed and an activation
 * request, then drifts up and fades out before detaching. It can also show a tutorial tip that
 * fades after a delay. GadgetRest unlocks gadgets by player rank: each CmdRank is compared with
 * four level thresholds, and a threshold passed after the first rank report triggers five
 * zero-price purchase requests for that gadget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Shared;
using Framework;
using Framework.Tweener;

using Bill.Game;

namespace GuiView 
{
public class GadgetBut : Window
{
    private GADGET_ID id;
    private int count;
    private bool isUsed;

    private MyVector2 pos0;
    private MyVector2 pos1;
    private UnityEngine.Color col = new UnityEngine.Color(1,1,1,1);

    /// <summary>
    /// Screen size and ratio are read once, when the class is first used. ratio scales design sizes
    /// made for a 768-pixel-tall screen.
    /// </summary>
    private static float sw = UnityEngine.Screen.width;
    private static float sh = UnityEngine.Screen.height;
    private static float ratio = UnityEngine.Screen.height/ 768f;

    public GadgetBut(GADGET_ID _id)
        : base(BehaviourScript.get().prefabGameGadgets, 0, 0)
    {
        id = _id;
        trnsfrm.localPosition = MyVector2.set(0, 0);
        positioning();
        addTouchZoneGuiTexture(trnsfrm.FindGui("gadgetImg").guiTexture).addTouchListener< CmdTouchWndBegins >(onTouch);
        trnsfrm.active = false;
    }

    private IWndTransform gadgetTip;

    public override IWindow  createChild(string _childId, int _i)
    {
        switch(_childId)
        {
            case "GadgetTip":
                return new GadgetTipWnd(30);
            default:
                return null;
        }
    }

    public void show(int _count)
    {
        trnsfrm.hasParent = true;
        // Clearing isUsed and restoring alpha undoes the fade left by a previous activation.
        isUsed = false;
        setCount(_count);
        col.a = 1;
        trnsfrm.FindGui("gadgetImg").guiTexture.color = col;
        trnsfrm.FindGui("tfNum").guiText.material.color = col;
    }

    public void setCount(int _count)
    {
        count = _count;
        IGuiTransform tmpGui2 = trnsfrm.FindGui("tfNum");
        // A count of zero hides the number, and onTouch then treats the button as a shop link.
        if (_count == 0)
        {
            tmpGui2.guiText.enabled = false;
        }
        else
        {
            tmpGui2.guiText.enabled = true;
            tmpGui2.guiText.text = _count.ToString();
        }
    }

    private void onTouch(CmdTouchWndBegins tch)
    {
        if (count == 0)
        {
            FW.dispatchCmd(CmdShopOfPropsOpen.init(GamePropertyType.GADGETS, -1));
            return;
        }
        // isUsed blocks repeated touches until show() is called again.
        if (isUsed)
        {
            return;
        }
        isUsed = true;
        trnsfrm.dispatchEvent<EventButPressed>(new EventButPressed((byte)id, trnsfrm));
        FW.dispatchCmd(CmdNGadgetActivateRequest.init(id));
        showTip(false);
        pos0 = new MyVector2();
        // The start position is taken in viewport space so that onUpdate can offset it by screen
        // fractions.
        pos0.copyFrom(trnsfrm.localPosition).convert(CoordSpace.CS_VIEWPORT);
        Tweener.addTween(new TweenParams(0,1, 0.5f, Transition.Type.EASE_IN_SINE, onUpdate, null, onComplete));
    }
    private void onUpdate(float _val, object _pamam = null)
    {
        // Over 0.5 s the button moves 0.1 right and 0.2 up in viewport units while fading out. At
        // _val 0.5 it has moved 0.05 and 0.1, with alpha 0.5.
        trnsfrm.localPosition = MyVector2.set(pos0.x + _val*0.1f, pos0.y + _val*0.2f, CoordSpace.CS_VIEWPORT);
        col.a = 1 - _val;
        trnsfrm.FindGui("gadgetImg").guiTexture.color = col;
        trnsfrm.FindGui("tfNum").guiText.material.color = col;
    }
    private void onComplete(object _pamam = null)
    {
        trnsfrm.hasParent = false;
    }

    private void  positioning()
    {
        IGuiTransform tmpGui = trnsfrm.FindGui("gadgetImg");

        // Gadget ids start at 1, so the texture array is indexed by id minus one.
        tmpGui.guiTexture.texture = BehaviourScript.get().gameGadgetTexture[(byte)id - 1];
        // The height is read before scaling, so the number's offset multiplies the unscaled height
        // by ratio itself.
        float h = tmpGui.guiTexture.sizes.y;
        UsefulFunc.scaleRect(tmpGui.guiTexture, ratio);
        
        tmpGui.localPosition = MyVector2.set(0, 0);

        IGuiTransform tmpGui2 = trnsfrm.FindGui("tfNum");
        tmpGui2.guiText.fontSize = (int)(40 * ratio);
        tmpGui2.localPosition = MyVector2.set(40 * ratio / sw, h * ratio / sh);
        tmpGui2.guiText.text = "2";
    }

    public void showTip(bool _v)
    {
        if (_v)
        {
            gadgetTip = trnsfrm.FindWnd("GadgetTip");
            if (gadgetTip != null)
            {
                gadgetTip.hasParent = true;
                // The tip keeps full opacity for 3 s, then fades from 1 to 0 over 0.2 s. The
                // onTipUpdate(1) call sets full opacity at once.
                Tweener.addTween(new TweenParams(1,0, 0.2f, Transition.Type.LINEAR, onTipUpdate, null, onTipComplete).setDelay(3));
                onTipUpdate(1);
                SimpleTip.placeTutorial(gadgetTip, 0 * ratio / sw, 110 * ratio / sh, ratio, TutorialDesc.GetText("gadget" + (byte)id), TipType.TIP_DOWN, TipType.TIP_LEFT, true);
            }
        }
        // Hiding removes the pending fade tween and drops the tip reference, so a later
        // showTip(true) looks the tip up again.
        if (!_v && gadgetTip != null)
        {
            Tweener.removeTween(onTipUpdate);
            gadgetTip.hasParent = false;
            gadgetTip = null;
        }
    }

    private void onTipUpdate(float _val, object _params = null)
    {
        if (gadgetTip != null)
        {
            IGuiTransform tmpGui = gadgetTip.FindGui("Text");
            // col is shared with the button, so the tip fade also changes the alpha used by later
            // button colour writes.
            col.a = _val;
            tmpGui.guiText.material.color = col;
        }
    }

    private void onTipComplete(object _params = null)
    {
        if (gadgetTip != null)
        {
            gadgetTip.hasParent = false;
        }
    }
};







public class GadgetRest
{
    /// <summary>
    /// Both maps are keyed by rank threshold. needGadgetActive records thresholds already reached,
    /// so each grant happens once; highGadgetActive is what the availability checks read.
    /// </summary>
    Dictionary<int, bool> needGadgetActive = new Dictionary<int, bool>();
    Dictionary<int, bool> highGadgetActive = new Dictionary<int, bool>();
    int[] gadgetRank = new int[4];
    bool firstRank = true;


    public GadgetRest()
    {
        // A rank is encoded as level * 100 + section, so 5*100+3 = 503 means level 5, section 3.
        // Entry i belongs to gadget id i + 1.
        gadgetRank[0] = 1*100+1;
        gadgetRank[1] = 5*100+3;
        gadgetRank[2] = 8*100+2;
        gadgetRank[3] = 13*100+2;

        for (int i=0; i<4; ++i)
        {
            needGadgetActive.Add(gadgetRank[i], false);
            highGadgetActive.Add(gadgetRank[i], false);         
        }
        FW.addCmdListener<CmdRank>(onCmdRank);
    }

    private void  onCmdRank(CmdRank _cmd)
    {
        // For example, level 8 section 1 gives 801: thresholds 101 and 503 are reached, but 802 is
        // not.
        int currentRank = _cmd.getLevel()*100+_cmd.getLevelSec();
        for (int i=0; i<4; ++i)
        {
            if (gadgetRank[i] <= currentRank)
            {
                // On the first rank report, reached thresholds are only marked, not granted. Later
                // reports grant a gadget the first time its threshold is passed.
                if (!firstRank && !needGadgetActive[gadgetRank[i]])
                {
                    giveGadget(gadgetRank[i]);
                }
                needGadgetActive[gadgetRank[i]] = true;
            }
        }
        for (int i = 0; i < 4; ++i)
        {
            if (gadgetRank[i] <= currentRank)
            {
                highGadgetActive[gadgetRank[i]] = true;
            }
        }
        firstRank = false;
    }


    public bool  isGadgetAvailable(Bill.Game.GADGET_ID _gadgetId)
    {
        // Owned copies make a gadget available even below its rank. Ids must be 1 to 4, or the
        // array index throws.
        if (Bill.Game.GameProps.getGadgetsCountOwned(_gadgetId) > 0)
        {
            return true;
        }
        return highGadgetActive[gadgetRank[(byte)_gadgetId - 1]];
    }


    public bool  isGadgetLocked(Bill.Game.GADGET_ID _gadgetId)
    {
        return highGadgetActive[gadgetRank[(byte)_gadgetId - 1]] == false;
    }



    private void  giveGadget(int _curr)
    {
        for (int i=0; i<4; i++)
        {
            if (gadgetRank[i] == _curr)
            {
                // The props list is indexed by the threshold position i, which matches gadget id i
                // + 1.
                GameProperty gp = Bill.Game.GameProps.getByID(GamePropertyType.GADGETS, i);

                for (int k=0; k<5; ++k)
                {
                    // Five purchase requests priced at 0 CASH are dispatched, one per copy.
                    FW.dispatchCmd(CmdBuy4GameCurrencyQ.init(gp, gp.getName(), new GamePrice(0, GameCurrency.CASH)));            
                }
                return;
            }
        }
    }

}



}
