/*
 * Shows a horizontal list of six bank items that a drag always settles at one of two ends. On
 * release, modifyTouchEnd reports location 1 or 2 through the callback and returns the end to
 * scroll to. setPos lets a drag overshoot either end, but less and less the further it goes.
 */
using Bill.Game;
using Framework;
using UnityEngine;
using Shared;

namespace Bill.Ui
{
public class WndBankList:  WndList, IListPosModifier 
{
    /// <summary>
    /// Used as the atan scale in setPos, which caps overshoot at half a position unit.
    /// </summary>
    const float aten= Mathf.PI;
    float fPosMin, fPosMax;
    float fLastPos;
    WndBank.LocationSelectCallback locSelectCallback;

    public WndBankList( WndBank.LocationSelectCallback _locSelectCallback)
    {
        
        locSelectCallback= _locSelectCallback;

        // Start position and far end are taken from the parent WndBank's ratio and ratioY and the
        // screen size, so they change with display resolution.
        MyVector2 posNext= new MyVector2(0.03f, 280f * (parent as WndBank).ratioY / Screen.height, CoordSpace.CS_VIEWPORT);
        this.trnsfrm.localPosition = posNext;
        this.pos0= posNext;
        fPosMin= 0f;
        fPosMax= 5f - (0.94f - 277f * (parent as WndBank).ratio/Screen.width)/0.3f;
        fLastPos= fPosMin;
        new ListToucher( this, parent.addTouchZoneEverywhere(false), 0.2f, 0.2f, 1.5f);
        init(6, new MyVector2(0.305f, 0f, CoordSpace.CS_VIEWPORT), LIST_ITEM);
    }

    public override IWindow createChild(string childName, int childIndex0based) 
    {
        switch(childName) 
        {
            case LIST_ITEM: return new WndBankItem();
            default: return null;
        }
    }

    /// <summary>
    /// Both flick directions force an end: 1 selects location 1 and the minimum end, -1 selects
    /// location 2 and the maximum end. Without a flick, a drag must cover at least one unit. For
    /// example, fLastPos 0 and _fPos 1.2 selects location 2 and returns fPosMax. A drag of 0.6
    /// returns the previous end and does not call the callback.
    /// </summary>
    public float modifyTouchEnd(float _fPos, int _nDir)
    {
        if (_nDir == 1) 
        {
            locSelectCallback(1);
            fLastPos= fPosMin;
        }
        else if (_nDir == -1) 
        {
            locSelectCallback(2);
            fLastPos= fPosMax;
        } 
        else if (Mathf.Abs(fLastPos - _fPos) >= 1)
        {
            if (fLastPos > _fPos)
            {
                locSelectCallback(1);
                fLastPos= fPosMin;
            }
            else 
            {
                locSelectCallback(2);
                fLastPos= fPosMax;
            }
        }
        return fLastPos;
    }

    public override void setPos(float _fPos)
    {
        // Overscroll is compressed by atan. Dragging one unit below fPosMin gives fPosMin +
        // atan(-π)/π ≈ fPosMin - 0.40.
        if( _fPos < fPosMin)
            _fPos= fPosMin + Mathf.Atan((_fPos-fPosMin) * aten) / aten;

        if( _fPos > fPosMax)
            _fPos= fPosMax  +Mathf.Atan((_fPos-fPosMax) * aten) /aten;

        base.setPos(_fPos);
    }


} // class
} // namespace
