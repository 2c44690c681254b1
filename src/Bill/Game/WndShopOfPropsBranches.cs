/*
 * Defines three reusable command objects for opening the property shop, reporting that it has
 * opened, and closing it. Each init takes the existing instance from get() or creates one when
 * get() returns null. Only the open command carries data: a tab, which defaults to NONE, and a
 * list position, which defaults to -1.
 */
using Framework;

namespace Bill.Game
{
// КОМАНДЫ
public class CmdShopOfPropsOpen : CmdSingleton<CmdShopOfPropsOpen>
{
    private GamePropertyType tabID;
    private float lstPos;

    // ---
    public GamePropertyType getTabID()
    {
        return tabID;
    }

    // ---
    public float getListPos()
    {
        return lstPos;
    }

    // ------
    public static CmdShopOfPropsOpen init(
        GamePropertyType _tabID= GamePropertyType.NONE
        , float _lstPos = -1
    )
    {
        CmdShopOfPropsOpen it= CmdShopOfPropsOpen.get();
        if (it == null)
            it = new CmdShopOfPropsOpen();

        // Both fields are overwritten on every call, so a reused instance carries only the latest
        // arguments.
        it.tabID= _tabID;
        it.lstPos= _lstPos;
        return it;
    }
} // class

public class CmdShopOfPropsOpened : CmdSingleton<CmdShopOfPropsOpened>
{
    public static CmdShopOfPropsOpened init()
    {
        CmdShopOfPropsOpened it= CmdShopOfPropsOpened.get();
        if (it == null)
            it = new CmdShopOfPropsOpened();
        return it;
    }
} // class

public class CmdShopOfPropsClose : CmdSingleton<CmdShopOfPropsClose>
{
    public static CmdShopOfPropsClose init()
    {
        CmdShopOfPropsClose it= CmdShopOfPropsClose.get();
        if (it == null)
            it = new CmdShopOfPropsClose();
        return it;
    }
} // class
} // namespace
