/*
 * Four reusable commands drive drawing of primitive markers: begin a frame, draw one primitive,
 * end the frame, and clear. PrimDrawer draws into the game screen's "primitives" container, and
 * WndPipiDrawer draws into its own window. Each keeps one PrimitivesCont per primitive type as a
 * pool of textures. Begin starts an enumerator over the pooled children, each Draw takes the next
 * child or instantiates a new one, and End disables enabled children left over from the previous
 * frame. Clear hides the whole container, and the next Begin shows it again.
 */
using Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{

// ==================================================================================
public class CmdPrimDraw: Framework.CmdSingleton<CmdPrimDraw>
{
    /// <summary>
    /// The position is in game coordinates, later placed in CoordSpace.CS_GAME. Alpha is applied as
    /// the texture colour's alpha.
    /// </summary>
    public PrimType primType;
    public float xGame, yGame;
    public float alpha;

    public static CmdPrimDraw init(
        PrimType _primType
        , float _xGame
        , float _yGame
        , float _alpha = 1
    )
    {
            // The same instance is reused, and all four fields are overwritten on each call.
            CmdPrimDraw it = CmdSingleton<CmdPrimDraw>.get();
            if (it == null)
                it = new CmdPrimDraw();
            it.primType= _primType;
            it.xGame= _xGame;
            it.yGame= _yGame;
            it.alpha= _alpha;
            return it;
    }
} // class

public class CmdPrimDrawingBegin : Framework.CmdSingleton<CmdPrimDrawingBegin>
{
    public static CmdPrimDrawingBegin init()
    {
        CmdPrimDrawingBegin it = CmdSingleton<CmdPrimDrawingBegin>.get();
        if (it == null)
            it = new CmdPrimDrawingBegin();
        return it;
    }
} // class

public class CmdPrimDrawingEnd : Framework.CmdSingleton<CmdPrimDrawingEnd>
{
    public static CmdPrimDrawingEnd init()
    {
        CmdPrimDrawingEnd it = CmdSingleton<CmdPrimDrawingEnd>.get();
        if (it == null)
            it = new CmdPrimDrawingEnd();
        return it;
    }
} // class

public class CmdPrimsClear : Framework.CmdSingleton<CmdPrimsClear>
{
    public static CmdPrimsClear init()
    {
        CmdPrimsClear it = CmdSingleton<CmdPrimsClear>.get();
        if (it == null)
            it = new CmdPrimsClear();
        return it;
    }
} // class
} // namespace

namespace Bill.Ui
{
// ==================================================================================
public class PrimDrawer 
{
    /// <summary>
    /// The game screen's "primitives" child; each PrimitivesCont creates its own subcontainer under
    /// it.
    /// </summary>
    IGuiTransform cont;
    Dictionary<PrimType, PrimitivesCont> primConts= new Dictionary<PrimType, PrimitivesCont>();
    
    /// <summary>
    /// One Color is shared by all draws, and only its alpha changes. Each texture receives the
    /// value current at its draw.
    /// </summary>
    Color color= new Color(1, 1, 1, 1);

    // ............................................
    public PrimDrawer()
    {
        IGuiTransform gameScreen= Window.stage.FindGui("GameScr");
        // Places the game screen at BillCamera.ax0, ax0 in world space before the container is
        // looked up.
        gameScreen.position = MyVector2.set( BillCamera.ax0, BillCamera.ay0, CoordSpace.CS_WORLD);

        cont= gameScreen.FindGui("primitives");
        primConts.Add(Framework.PrimType.DOT, new PrimitivesCont(Framework.PrimType.DOT, cont));
        primConts.Add(Framework.PrimType.CIRCLE, new PrimitivesCont(Framework.PrimType.CIRCLE, cont));
        primConts.Add(Framework.PrimType.CIRCLE_CROSSED, new PrimitivesCont(Framework.PrimType.CIRCLE_CROSSED, cont));
        primConts.Add(Framework.PrimType.CIRCLE_PREDICT, new PrimitivesCont(Framework.PrimType.CIRCLE_PREDICT, cont));

        FW.addCmdListener<CmdPrimDraw>(onCmdPrimDraw);
        FW.addCmdListener<CmdPrimDrawingBegin>(onCmdPrimDrawingBegin);
        FW.addCmdListener<CmdPrimDrawingEnd>(onCmdPrimDrawingEnd);
        FW.addCmdListener<CmdPrimsClear>(onCmdPrimsClear);
    }

    // ............................................
    void onCmdPrimsClear(CmdPrimsClear _cmd)
    {
        // Only the container is deactivated; each primitive keeps its own enabled flag for the
        // next Begin and End.
        this.cont.active = false;
    }


    // ............................................
    void onCmdPrimDrawingBegin(CmdPrimDrawingBegin _cmd)
    {
        this.cont.active = true;
        foreach (KeyValuePair<Framework.PrimType, PrimitivesCont> pair in primConts)
        {
            // A fresh enumerator per type starts the reuse pass over the children that exist now.
            pair.Value.enumerator = pair.Value.cont.enumeratorGui(false).GetEnumerator();        
        }
    }

    // ............................................
    void onCmdPrimDraw(CmdPrimDraw _cmd)
    {
        // Only the four types added in the constructor are keys; any other type makes the
        // dictionary indexer throw.
        PrimitivesCont prmsCont = primConts[_cmd.primType];
        IGuiTransform prim;
        // Once the pool runs out, the enumerator is nulled and later draws in the frame skip
        // straight to instantiating. For example, with 3 pooled dots and 5 draws, 3 are reused, 2
        // are created, and the pool grows to 5. A Draw with no prior Begin always creates a new
        // one.
        if (prmsCont.enumerator != null && prmsCont.enumerator.MoveNext())
        {
            prim = prmsCont.enumerator.Current;
        }
        else
        {
            prmsCont.enumerator = null;
            prim= prmsCont.instantiate();
        }
        color.a= _cmd.alpha;
        prim.guiTexture.color = color;
        prim.guiTexture.enabled = true;
        prim.localPosition = MyVector2.set(_cmd.xGame, _cmd.yGame, CoordSpace.CS_GAME);
    }

    // ............................................
    void onCmdPrimDrawingEnd(CmdPrimDrawingEnd _cmd)
    {
            // Disables the rest of each pool, stopping at the first child already disabled, which
            // is taken as the end of an earlier frame's enabled run. Types whose pool ran out have
            // a null enumerator and are skipped.
            foreach (KeyValuePair<Framework.PrimType, PrimitivesCont> pair in primConts)
            {
                if (pair.Value.enumerator == null)
                    continue;

            while (pair.Value.enumerator.MoveNext())
            {
                    IGuiTexture prim; prim = pair.Value.enumerator.Current.guiTexture;
                    if (!prim.enabled)
                        break;
                    prim.enabled = false;
            }
            // Clearing the enumerator means a Draw after End, but before the next Begin, creates a
            // new primitive.
            pair.Value.enumerator= null;
        }
    }
} // class


// ==================================================================================

public class PrimitivesCont
{
    /// <summary>
    /// Appended to typeStr to give each created child a unique name.
    /// </summary>
    int childsCount= 0;
    string typeStr;
    Texture2D texture;
    MyVector2 sizes;
    public IGuiTransform cont;
    public System.Collections.Generic.IEnumerator<IGuiTransform> enumerator;

    public PrimitivesCont( PrimType _primType, IGuiTransform _parent)
    {
        // Width and height are both ax1 times sd2wd times a per-type factor, in screen space.
        float barrelR = BillCamera.ax1 * BillCamera.sd2wd;
        switch (_primType)
        {
            case Framework.PrimType.DOT:
                typeStr = "dot";
                this.texture = BillCamera.get().texPrimDot;
                barrelR *= 4.66f;
                break;
            case Framework.PrimType.CIRCLE:
                typeStr = "circ";
                this.texture = BillCamera.get().texPrimCirc;
                barrelR *= 22.134998f;
                break;
            case Framework.PrimType.CIRCLE_CROSSED:
                typeStr = "cros";
                this.texture = BillCamera.get().texPrimCros;
                barrelR *= 23.30f;
                break;
            case Framework.PrimType.CIRCLE_PREDICT:
                typeStr = "pred";
                this.texture = BillCamera.get().texPrimPred;
                barrelR *= 22.134998f;
                break;
        }
        this.sizes= new MyVector2(barrelR, barrelR, CoordSpace.CS_SCREEN);
        // Each type gets its own subcontainer named typeStr plus "s", built from the
        // empty-container prefab.
        cont = Framework.GuiTransformService.instantiate(BillCamera.get().prefabEmptyCont, _parent, typeStr + "s");
    }

    // ............................................
    public IGuiTransform instantiate()
    {
        // Post-increment names the first child typeStr plus "0". Every child gets this type's
        // texture and size.
        IGuiTransform prmElem = GuiTransformService.instantiate(BillCamera.get().emptyGuiTextureDynalpha, cont, typeStr + childsCount++);
        prmElem.guiTexture.texture= texture;
        prmElem.guiTexture.sizes= sizes;
        return prmElem;
    }
} // class


// ==================================================================================
public class WndPipiDrawer : Window
{
    /// <summary>
    /// Uses the same pooling scheme as PrimDrawer, but the pools are created under this window's
    /// own transform.
    /// </summary>
    Dictionary<PrimType, PrimitivesCont> primConts= new Dictionary<PrimType, PrimitivesCont>();

    Color color= new Color(1, 1, 1, 1);

    // ............................................
    public WndPipiDrawer(uint _z)
        : base(0, _z)
    {
        primConts.Add(Framework.PrimType.DOT, new PrimitivesCont(Framework.PrimType.DOT, trnsfrm));
        primConts.Add(Framework.PrimType.CIRCLE, new PrimitivesCont(Framework.PrimType.CIRCLE, trnsfrm));
        primConts.Add(Framework.PrimType.CIRCLE_CROSSED, new PrimitivesCont(Framework.PrimType.CIRCLE_CROSSED, trnsfrm));
        primConts.Add(Framework.PrimType.CIRCLE_PREDICT, new PrimitivesCont(Framework.PrimType.CIRCLE_PREDICT, trnsfrm));

        FW.addCmdListener<CmdPrimDraw>(onCmdPrimDraw);
        FW.addCmdListener<CmdPrimDrawingBegin>(onCmdPrimDrawingBegin);
        FW.addCmdListener<CmdPrimDrawingEnd>(onCmdPrimDrawingEnd);
        FW.addCmdListener<CmdPrimsClear>(onCmdPrimsClear);
    }

    // ............................................
    void onCmdPrimsClear(CmdPrimsClear _cmd)
    {
        // Deactivates the window's transform; the next Begin reactivates it.
        this.trnsfrm.active = false;
    }

    // ............................................
    void onCmdPrimDrawingBegin(CmdPrimDrawingBegin _cmd)
    {
        this.trnsfrm.active = true;
        foreach (KeyValuePair<Framework.PrimType, PrimitivesCont> pair in primConts)
        {
            pair.Value.enumerator = pair.Value.cont.enumeratorGui(false).GetEnumerator();
        }
    }

    // ............................................
    void onCmdPrimDraw(CmdPrimDraw _cmd)
    {
        PrimitivesCont prmsCont = primConts[_cmd.primType];
        IGuiTransform prim;
        if (prmsCont.enumerator != null && prmsCont.enumerator.MoveNext())
        {
            prim = prmsCont.enumerator.Current;
        }
        else
        {
            prmsCont.enumerator = null;
            prim= prmsCont.instantiate();
        }
        color.a= _cmd.alpha;
        prim.guiTexture.color = color;
        prim.guiTexture.enabled = true;
        prim.localPosition = MyVector2.set(_cmd.xGame, _cmd.yGame, CoordSpace.CS_GAME);
    }

    // ............................................
    void onCmdPrimDrawingEnd(CmdPrimDrawingEnd _cmd)
    {
        foreach (KeyValuePair<Framework.PrimType, PrimitivesCont> pair in primConts)
        {
            if (pair.Value.enumerator == null)
                continue;

            // Stops at the first disabled child, on the same assumption as PrimDrawer, that the
            // enabled children form a leading run.
            while (pair.Value.enumerator.MoveNext())
            {
                IGuiTexture prim = pair.Value.enumerator.Current.guiTexture;
                if (!prim.enabled)
                    break;
                prim.enabled = false;
            }
            pair.Value.enumerator= null;
        }
    }
} // class

} // namespace
