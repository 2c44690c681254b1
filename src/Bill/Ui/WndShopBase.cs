/*
 * Scrolls a vertical carousel of shop items for one property type. The position snaps to whole
 * item indices, and each item is scaled and darkened by the cosine of its distance from the
 * current position. The base class listens for unlock, selection and offer-price commands, ignores
 * those for other property types, and refreshes only the matching item windows. Subclasses choose
 * the item window and override nUniqueItems and nVisItems. The gadget shop also listens for
 * purchases and gadget activation.
 */
using UnityEngine;
using Framework;

using Shared;
using Bill.Game;

namespace Bill.Ui
{
public class WndShopBase : WndListREUSE, IListPosModifier
{
    const float aten= Mathf.PI;
    GamePropertyType type;
    
    /// <summary>
    /// The item count is _mul times the number of properties of this type, truncated to int. For
    /// example, _mul 1.5 with 3 properties gives 4 items.
    /// </summary>
    public WndShopBase( GamePropertyType _type, float _mul= 1) 
        : base(BillCamera.get().prefabEmptyCont)
    {
        type= _type;

        // Shifts the list right of the viewport centre by half the navigator's tab width,
        // converted from pixels to viewport units.
        this.trnsfrm.localPosition = new MyVector2(0.5f + (parent as WndShopsNavigator).TAB_WIDTH_PIXELS/2f/Screen.width, -0.5f, CoordSpace.CS_VIEWPORT);

        // Item spacing is the height left under the top bar divided by nVisItems. It is negative,
        // so items run downward. For example, a 0.1 top bar with 2.2 visible items gives -0.409
        // per item.
        init ( new MyVector2(0f,-(1f-GuiView.TopBarView.getHeightInVwprt())/ nVisItems, CoordSpace.CS_VIEWPORT)
            , (int)(_mul * GameProps.getCountByType(_type))
            , this.nUniqueItems
            , "Item" 
            , 1
        ); 

        new ListToucher(this
            , this.addTouchZoneEverywhere(false)
            , 0.5f
            , 1.2f
            , 1.5f
        );

        // These handlers are registered once per instance. Each returns early for other property
        // types, so several shops can listen side by side.
        FW.addCmdListener<CmdPropertyUnlocked>(onCmdPropertyUnlocked);
        FW.addCmdListener<CmdPropertySelected>(onCmdPropertySelected);
        FW.addCmdListener<CmdPropertyWithActionPriceChanged>(onCmdPropertyWithActionPriceChanged);
        // Gadgets start on item 0 and other shops on item 1. Going through setPos also applies the
        // initial scale and brightness to each item.
        this.setPos(_type == GamePropertyType.GADGETS ? 0 : 1);
    }

    /// <summary>
    /// Passed to init as the item-window count; the base value is 1 and each shown subclass returns
    /// 4.
    /// </summary>
    protected virtual int nUniqueItems
    {
        get {
            return 1;
        }
    }
    /// <summary>
    /// Divides the height under the top bar, so a larger value packs items closer together.
    /// </summary>
    protected virtual float nVisItems
    {
        get {
            return 1f;
        }
    }

    //---
    public float modifyTouchEnd(float _fPos
        , int _nDir        // 0 - это обычный случай. 1 - надо пролистать влево. -1 - вправо
    ) {
        // fPos1 is the floor of the position clamped to [0, count-1], and fPos2 is the next item,
        // also clamped. With 5 items and _fPos 2.7, fPos1 is 2 and fPos2 is 3. Direction 0 picks
        // the nearer one (3), direction 1 picks 3, and -1 picks 2. At _fPos -0.3 the result is 0
        // unless direction is 1.
        float fPos1= Mathf.Min(Mathf.Max(0,Mathf.Floor(_fPos)), nItemsCount-1);
        float fPos2= Mathf.Min(Mathf.Floor(fPos1)+1, nItemsCount-1);
        Debug.Log ("_fPos1 "+fPos1+" _fPos2 "+fPos2);
        if (_nDir == 0)
        {
            if(Mathf.Abs(_fPos - fPos1) < Mathf.Abs(_fPos - fPos2))
                return fPos1;

            return fPos2;
        }
        else if (_nDir == 1)
        {
            return fPos2;
        }
        return fPos1;
    }

    public override void setPos(float _fPos)
    {
        // Both ends use the same atan overscroll, so a drag can pass the first or last item by
        // less than half an item.
        if (_fPos < 0)
            _fPos = Mathf.Atan(_fPos * aten) / aten;

        if (_fPos > nItemsCount - 1)
            _fPos = nItemsCount - 1 + Mathf.Atan((_fPos - (nItemsCount - 1)) * aten) / aten;

        base.setPos(_fPos);
        // Rescales and recolours every item after each move, including the move made in the
        // constructor.
        this.forEachItem(onForEachItem);
    }

    //---
    void setItemScale(IWndTransform _item, float _scale)
    {
        // Reads the local x and z of the item's "cue_c_c" child. As scale drops, the item is
        // shifted by (1-scale) times that offset, converted through sd2wd and the screen size and
        // added to the item's stored locX0 and locY0.
        Vector3 posCue_c_c = (_item.FindGui("cue_c_c") as GuiTransform).transform.localPosition;
        float cueXC = posCue_c_c.x;
        float cueZC = posCue_c_c.z;

        _item.localScale = MyVector2.set( _scale, _scale); 

        _item.localPosition = MyVector2.set(
            (_item.window as WndShopItemBase).locX0 + (1f - _scale) * cueXC * BillCamera.sd2wd / Screen.width
            , (_item.window as WndShopItemBase).locY0 + (1f - _scale) * cueZC * BillCamera.sd2wd / Screen.height);
    }

    //---
    void setItemAlfa(IWndTransform _item, float _a)
    {
        // RGB is set to _a with alpha fixed at 1, so faraway items are darkened, not made
        // transparent. The colour goes to every child GUI that has a texture.
        Color alpha= new Color(_a, _a, _a, 1f);
        foreach( IGuiTransform gui in (_item as IGuiTransform).enumeratorGui(false))
		{
			if (gui.guiTexture != null)
                gui.guiTexture.color= alpha;
		}
    }


    // ---
    void onForEachItem(IWndTransform _item)
    {
        // d is the distance in items. At d=0, scale and brightness are both 1. At d=1, scale is
        // cos(1)*0.5+0.5 ≈ 0.77 and brightness is cos(1)*0.75+0.25 ≈ 0.66. Beyond d≈1.9,
        // brightness falls below zero.
        float instens= Mathf.Cos(getPos() - _item.index)*0.5f + 0.5f;
        setItemScale(_item,  instens);

        float alfa=Mathf.Cos(getPos() - _item.index)*0.75f + 0.25f;
        setItemAlfa(_item, alfa);
    }

    //-----
    void onCmdPropertyUnlocked(CmdPropertyUnlocked _cmd)
    {
        // Only the item whose property object is the unlocked one refreshes its label.
        if (type != _cmd.getProperty().getType())
            return;

        forEachItem<WndShopItemBase>((WndShopItemBase _item) => 
        {
            if (_cmd.getProperty() == _item.property)
                _item.onSetNewLabel();
        });
    }
    //-----
    void onCmdPropertyWithActionPriceChanged(CmdPropertyWithActionPriceChanged _cmd)
    {
        // Continues when either the new or the previous offered property belongs to this shop's
        // type, and returns when both are null. Either may be null on its own.
        if (_cmd.getPropertyWithActionPrice() != null)
		{
            if (_cmd.getPrevPropertyWithActionPrice() != null)
            {
                if (type != _cmd.getPropertyWithActionPrice().getType() && type != _cmd.getPrevPropertyWithActionPrice().getType()) 
                    return;
            }
            else
            {
                if (type != _cmd.getPropertyWithActionPrice().getType()) 
                    return;
            }
		}
		else
		{
            if (_cmd.getPrevPropertyWithActionPrice() == null)
                return;           
			
            if (type != _cmd.getPrevPropertyWithActionPrice().getType()) 
                return;
		}
		
		// ---
        forEachItem<WndShopItemBase>((WndShopItemBase _item) => 
        {
            // The previous item is switched off before the new one is switched on, so if both
            // refer to the same property it ends switched on.
            if (_cmd.getPrevPropertyWithActionPrice() == _item.property)
                _item.onOffer2(false);

            if (_cmd.getPropertyWithActionPrice() == _item.property)
                _item.onOffer2(true);
        });
    }
    //-----
    void onCmdPropertySelected(CmdPropertySelected _cmd)
    {
        // getCurrent() is dereferenced and must not be null. The previously selected item is
        // refreshed only when the current one has this shop's type.
        if (type != _cmd.getCurrent().getType())
            return;

        forEachItem<WndShopItemBase>((WndShopItemBase _item) => 
        {
            if (_cmd.getCurrent() == _item.property || _cmd.getPrevios() == _item.property)
                _item.onUpdateButtonState();
        });
    }
} // class

// ==================================================================================
public class WndShopCues : WndShopBase
{
    public WndShopCues()
        : base(GamePropertyType.CUES)
    {
    }

    /// <summary>
    /// Four item windows, with 2.2 items fitting in the height under the top bar.
    /// </summary>
    protected override int nUniqueItems
    {
        get {
            return 4;
        }
    }
    protected override float nVisItems
    {
        get {
            return 2.2f;
        }
    }

    public override IWindow createChild(string childName, int childIndex0based)
    {
        return new WndShopItemCue();
    }
} // class

// ==================================================================================
public class WndShopTables : WndShopBase
{
    public WndShopTables()
        : base(GamePropertyType.TABLES)
    {
    }

    /// <summary>
    /// Tables use four item windows and fit 1.34 items per height.
    /// </summary>
    protected override int nUniqueItems
    {
        get {
            return 4;
        }
    }
    protected override float nVisItems
    {
        get {
            return 1.34f;
        }
    }

    public override IWindow createChild(string childName, int childIndex0based)
    {
        return new WndShopItemTable();
    }
} // class

// ==================================================================================
public class WndShopBalls : WndShopBase
{
    public WndShopBalls()
        : base(GamePropertyType.BALLS)
    {
    }

    /// <summary>
    /// Balls use four item windows and fit 1.82 items per height.
    /// </summary>
    protected override int nUniqueItems
    {
        get {
            return 4;
        }
    }
    protected override float nVisItems
    {
        get {
            return 1.82f;
        }
    }

    public override IWindow createChild(string childName, int childIndex0based)
    {
        return new WndShopItemBalls();
    }
} // class

// ==================================================================================
public class WndShopGadgets : WndShopBase
{
    public WndShopGadgets()
        : base(GamePropertyType.GADGETS)
    {
        // These two listeners are in addition to the three the base constructor registers.
        FW.addCmdListener<CmdPropertyBuyed>(onCmdPropertyBuyed);
        FW.addCmdListener<CmdNGadgetActivateRequest>(onGadget);
    }

    protected override int nUniqueItems
    {
        get {
            return 4;
        }
    }
    protected override float nVisItems
    {
        get {
            return 1.45f;
        }
    }

    public override IWindow createChild(string childName, int childIndex0based)
    {
        return new WndShopItemGadget();
    }

    //-----
    void onCmdPropertyBuyed(CmdPropertyBuyed _cmd)
    {
        // Ignores failed purchases and non-gadget properties. Items are matched by property ID,
        // not by object identity as in the base handlers.
        if (!_cmd.getResult())
            return;

        if (!(_cmd.getProperty() is GamePropertyGadget))
            return;

        forEachItem<WndShopItemGadget>((WndShopItemGadget _item) =>
        {
            GamePropertyGadget gadget = _cmd.getProperty() as GamePropertyGadget;
            if (gadget.getID() == _item.property.getID())
                _item.onBuyed(gadget);
        });
    }

    //-----
    void onGadget(CmdNGadgetActivateRequest _cmd)
    {
        // Matches on the gadget ID, which is separate from the property ID used for purchases.
        forEachItem<WndShopItemGadget>((WndShopItemGadget _item) =>
        {
            if (_cmd.getGadgetID() == (_item.property as GamePropertyGadget).getGadgetID())
                _item.onUsed();
        });
    }
} // class

// ==================================================================================
public class WndShopItemBalls : WndShopItemBase
{
    public WndShopItemBalls()
        : base(BillCamera.get().prefabShopBallsItem, 720f, 400f, false)
    {
        // Scales the "img" texture rect by ratio and raises it 30 screen pixels times ratio.
        IGuiTransform img = trnsfrm.FindGui("img");
        UsefulFunc.scaleRect(img.guiTexture, ratio);
        img.localPosition = MyVector2.set(0f, 30f * ratio, CoordSpace.CS_SCREEN);
    }
} // class
} // namespace
