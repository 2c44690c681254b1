/*
 * Holds the scene's Inspector-assigned textures, GUI prefabs and menu objects in one
 * MonoBehaviour, so plain C# classes can reach them through the static get(). Awake stores the
 * instance in a static field. So get() returns null until Awake has run, and after that it returns
 * whichever instance ran Awake last. Window constructors, such as DailyEventWnd and
 * GamePointsAnim, read their prefabs from here.
 */
using UnityEngine;

public class BehaviourScript : MonoBehaviour
{
	public Texture2D game_screen_prg;
	public Texture2D game_screen_prg_green;
	public Texture2D game_screen_prg_yellow;
	public Texture2D game_screen_prg_red;
	
	/// <summary>
	/// The array sizes are only starting lengths; Unity serialization replaces them with whatever
	/// length is assigned in the Inspector.
	/// </summary>
	public Texture2D[] ico_mode_big = new Texture2D[10];
	public Texture2D[] ico_mode_small = new Texture2D[10];
	public Texture2D[] ico_mode_selected = new Texture2D[10];
	public Texture2D[] ico_mode_mult = new Texture2D[10];
	public GameObject[] screen = new GameObject[5];

	public Texture2D[] percs = new Texture2D[5];
	public Texture2D[] gameGadgetTexture = new Texture2D[4];
	
	public GameObject start_screen_quest_state;
	public GameObject locationLockedMenu;
	public GameObject locationRateMenu;

	
	public GameObject skipMenu;
	public GameObject infoMenu;
	public GameObject moveMenu;	
	
	public GameObject achiveMenu;
	public GameObject achiveLine;
	public GameObject achiveMenuComplete;	
	
	public GameObject starFullBig;
	public GameObject starEmptyBig;
	

	public GameObject prefabMenuGameLoose;
	public GameObject prefabLooseDownbar;
	public GameObject prefabWinUser;
	public GameObject prefabPvpDownbar;
	public GameObject prefabMenuGameWin;
	public GameObject prefabWinDownbar;
	public GameObject prefabMenuGameLoose1P1;
	public GameObject prefabMenuRank;
	public GameObject prefabMenuBar;
	public GameObject prefabMenuItemUnlock;
	public GameObject prefabMenuLeaveSale;
	public GameObject prefabMenuBuyCash;

	
	public GameObject prefabMenuWaitOpponent;
	public GameObject prefabMenuWaitOnline;

	
	public GameObject locDot;
	public GameObject locDotSelected;
	public GameObject prefabPvpTopBar;
	public GameObject prefabTopBar1P1;
	public GameObject prefabQuestTopBar;
	
	public GameObject prefabInvitePanel;
	
	/// <summary>
	/// Set only in Awake. Nothing here clears it, so it keeps pointing at the last instance that
	/// ran Awake.
	/// </summary>
	private static BehaviourScript singleton;
	
	public GameObject prefabGameGadgets;
	
	public GuiText3d pointText;
	
	public GameObject prefabLeadScreen;
	public GameObject prefabLeadItem;
	public GameObject prefabLeadVwrItem;
	
	public GameObject startScreenSocial;
	
	public GameObject socialShareSelect;
	
	public GameObject prefabSmileBubble;
	public GameObject prefabSmileContainer;
	
	public Texture2D[] smilesText = new Texture2D[10];
	
	public GameObject prefabDailyEventMenu;

	public BehaviourScript()
	{
	}
	
	/// <summary>
	/// Any caller that runs before Awake gets null and fails on its first field access.
	/// </summary>
	public static BehaviourScript get()
	{
		return singleton;
	}
	
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Awake runs before any Start, so objects built from Start code elsewhere can rely on get().
	/// </summary>
	void Awake()
	{
		singleton = this;
	}
	
	
}
