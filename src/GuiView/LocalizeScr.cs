/*
 * Loads per-screen UI text tables from JSON text assets and serves strings from them by key.
 * Localize.getLang turns the current interface language into a table key, "RUS" for Russian and
 * "ENG" for every other language. initDesc uses that key to pick one language section out of the
 * decoded file. Each subclass holds one such section in a static field and looks keys up in it, so
 * the language in effect when a subclass is first used is the one it keeps.
 */
using System.Collections;
using Framework;
using GuiView;
using Test;
using UnityEngine;
using com.renvoto.baselib.misc;
using MiniJSON;

namespace GuiView
{
public class Localize
{
	public static string getLang ()
	{
		if (BelvoNo.getMisc().getInterfaceLanguage() == INTERFACE_LANGUAGE.RUSSIAN)
		{
			return "RUS";
		}
		
		return "ENG";
	}

	/// <summary>
	/// Loads the TextAsset at _path from Resources, decodes its JSON into a Hashtable, and returns
	/// the section stored under getLang(). The asset must exist, because a null asset makes the
	/// .text access throw.
	/// </summary>
	protected static JsonHash initDesc (string _path)
	{
        string str = (Resources.Load(_path) as TextAsset).text;
		
        Hashtable descDict = (Hashtable)JSON.JsonDecode(str);
		
        return (JsonHash)descDict[getLang()];
	}
}

public class SaleLocalize : Localize
{
    /// <summary>
    /// Filled by the static initializer on first use of the class, so a later language change does
    /// not reload it; an exception thrown here surfaces as a type initialization failure.
    /// </summary>
    static private JsonHash langDesc = initDesc("txt/TextDesc/GuiDesc/saleEvent");
	public static string GetText(string _key)
	{
		return langDesc.getValue<string>(_key);
	}
}

public class GameLocalize : Localize
{
    static private JsonHash langDesc = initDesc("txt/TextDesc/GuiDesc/gameMenu");
    public static string GetText(string _key)
    {
        return langDesc.getValue<string>(_key);
    }
}

public class LobbyLocalize : Localize
{
    static private JsonHash langDesc = initDesc("txt/TextDesc/GuiDesc/lobbyScreen");
    public static string GetText(string _key)
    {
        return langDesc.getValue<string>(_key);
    }
}

public class StartLocalize : Localize
{
    static private JsonHash desc = initDesc("txt/TextDesc/GuiDesc/startScreen");
    public static string GetTitle(string _key)
    {
        return desc.getValue<string>(_key);
    }

}

public class RestTitle : Localize
{
    static private JsonHash desc = initDesc("txt/TextDesc/ModeDesc/restDesc");
    public static string GetTitle(string _key)
    {
        return desc.getValue<string>(_key);
    }
}

public class ShopLocalize : Localize
{
    static private JsonHash desc = initDesc("txt/TextDesc/ShopDesc/propNames");
    public static string GetText(string _key)
    {
        return desc.getValue<string>(_key);
    }
}

public class BankLocalize : Localize
{
    static private JsonHash desc = initDesc("txt/TextDesc/ShopDesc/bankTitles");
    public static string GetText(string _key)
    {
        return desc.getValue<string>(_key);
    }
}

public class PvpLocalize : Localize
{
    static private JsonHash desc = initDesc("txt/TextDesc/GuiDesc/pvpMenu");
    public static string GetText(string _key)
    {
        return desc.getValue<string>(_key);
    }
}
}
