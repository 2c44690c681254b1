/*
 * Builds the mapping between game coordinates, world coordinates and screen pixels from the main
 * camera and the table texture layout, then creates the core game objects and dispatches the first
 * commands. The conversion helpers read static coefficients set in start, so they give meaningful
 * results only after Start. Awake stores the singleton, and OnGUI, OnPostRender, OnApplicationQuit
 * and Update each dispatch a matching FW command, with input updated before every update command.
 */
using UnityEngine;
using Bill;
using Bill.Game;
using Bill.Ui;
using GuiView;
using Framework;

public class BillCamera : MonoBehaviour
{
public const float texTableWidth = 1024;
public const float texTableHeight = 609;
public const float texGameAreaLeft = 78;
public const float texGameAreaRight = 78;
public const float texGameAreaBottom = 87;
public const float texGameAreaTop = 87;
public const float texFitEdgeLeft = 0;
public const float texFitEdgeRight = 78;
public const float texFitEdgeTop = 35;
public const float texFitEdgeBottom = 0;
public const float gxMIN = 70.5f;
public const float gxMAX = 691f;
public const float gyMIN = 95.6f;
public const float gyMAX = 405f;

public GameObject prefabEmptyCont;
public GameObject emptyGuiTexture;
public GameObject emptyGuiTextureDynalpha;
public GameObject prefabBall;
public GameObject prefabBallSphere0;
public GameObject prefabBallSphere1;
public GameObject prefabBallSphere2;
public GameObject prefabBallSphere3;
public GameObject prefabBallSphere0w;
public GameObject prefabBallSphere1w;
public GameObject prefabBallSphere2w;
public GameObject prefabBallSphere3w;
public GameObject prefabTriangle;
public GameObject prefabCue;
public GameObject prefabShopMenu;
public GameObject prefabShopTabItem;
public GameObject prefabShopCueItem;
public GameObject prefabShopTableItem;
public GameObject prefabShopBallsItem;
public GameObject prefabShopGadgetItem;
public GameObject prefabBank;
public GameObject prefabBankItem;
public Texture2D texShopTabCues;
public Texture2D texShopTabTable;
public Texture2D texShopTabBalls;
public Texture2D texShopTabGadgets;
public Texture2D texShopStarEmpty;
public Texture2D texShopStarHalf;
public Texture2D texShopStarWhole;
public Texture2D texShopCueRectEmpty;
public Texture2D texShopCueRectFull;
public Texture2D texPrimDot;
public Texture2D texPrimCirc;
public Texture2D texPrimCros;
public Texture2D texPrimPred;
public Texture2D texObstacleCue;
public Texture2D texObstacleTrian;
public Mesh mesh4VertsUV;
public Material matUnlitTransp;
public Material matDynAlpha;
public Font font;

private static int zh = 0;

private static BillCamera singleton = null;
public static BillCamera get() { return singleton; }

/// <summary>
/// Set by start: sd2wd is screen pixels per world unit across, vdx2wdx and vdy2wdz are viewport
/// units per world unit, and ax/ay are slopes and offsets from game to world.
/// </summary>
public static float sd2wd, vdx2wdx, vdy2wdz, ax1, ax0, ay1, ay0;
public static Vector3 wLB, wRT;

/// <summary>
/// Screen pixels kept for UI: the wheel window on the right and the top bar above.
/// </summary>
public static float vwpFitEdgeLeft { get { return 0; } }
public static float vwpFitEdgeRight { get { return Bill.Game.WndWheel.getWidthPxl(); } }
public static float vwpFitEdgeTop { get { return GuiView.TopBarView.getHeightPxl(); } }
public static float vwpFitEdgeBottom { get { return 0; } }

void Awake()
{
	singleton = this;
}

// Use this for initialization
void Start()
{
start();
}
static void start()
{
     wLB = Camera.main.ViewportToWorldPoint( new Vector3(0,0,0));
     wRT = Camera.main.ViewportToWorldPoint( new Vector3(1,1,0));
     sd2wd = Screen.width / Mathf.Abs(wLB.x - wRT.x);
vdx2wdx = 1.0f/Mathf.Abs(wLB.x - wRT.x);
vdy2wdz = 1.0f/Mathf.Abs(wLB.z - wRT.z);

     // Screen pixels per texture pixel, taking the smaller ratio so the fitted part fits both
     // ways. With both UI edges 0 on 1280x720: 1280/946 = 1.353 and 720/574 = 1.254, so 1.254.
     float scale = Mathf.Min( 
     (Screen.width - vwpFitEdgeLeft - vwpFitEdgeRight)/(texTableWidth - texFitEdgeLeft - texFitEdgeRight),
     (Screen.height - vwpFitEdgeTop - vwpFitEdgeBottom)/(texTableHeight - texFitEdgeTop - texFitEdgeBottom)
     );

	Vector3 wLT = Camera.main.ScreenToWorldPoint( new Vector3( 
	    (Screen.width - -texGameAreaLeft*scale + (vwpFitEdgeLeft-vwpFitEdgeRight) )/2.0f,
	    (Screen.height + texFitEdgeTop*scale- (vwpFitEdgeTop-vwpFitEdgeBottom))/2.0f, 0) );

     // The game area is 868 texture pixels wide. Times scale and divided by sd2wd it becomes world
     // units, spread over the 620.5 game units between gxMIN and gxMAX.
     ax1 = +scale/sd2wd * (texTableWidth - texGameAreaLeft - texGameAreaRight) / (gxMAX - gxMIN);
     // The same factor keeps proportions, and the sign makes game y run against world z.
     ay1 = -ax1;
     // Puts the middle of the game range, (70.5 + 691) / 2 on x, at wLT, since gx2wx of that value
     // then returns wLT.x.
     ax0 = wLT.x + 0*scale/sd2wd - ax1*(gxMIN + gxMAX)/2.0f;
     ay0 = wLT.z - 0*scale/sd2wd - ay1*(gyMIN + gyMAX)/2.0f;

	new Bill.Game.GameProps();
	new Bill.Game.Bank();
	new Framework.MMC.SoundService();
	new cdInput();
	new Bill.Ui.WndStage();
	new Main.MainClass();
	new BillSM();
	
	GameModeTournament.init();
	
	FW.dispatchCmd( CmdNUnityUpdate.init() );
	// A nonzero rank level opens the start screen; otherwise play starts at once in mode 0 of the
	// first location. CmdGameStarted follows either way.
	if( CmdRank.get() != null && CmdRank.get().getLevel() != 0 )
		{
		    FW.dispatchCmd( CmdQGameStateSet.init(GameState.START_SCR) );
		}
	 else
		{
		    FW.dispatchCmd( CmdQGameStateSet.init(GameState.GAME_SCR) );
     		FW.dispatchCmd( CmdGameModeStartReq.init(Bill.Game.Game.get().getLocationByIndex(0).getMode(0), true, 0) );
		}

		FW.dispatchCmd( CmdGameStarted.init() );
}

void OnGUI(){
     FW.dispatchCmd( CmdNUnityGUI.init() );
}

void OnPostRender()
{
    FW.dispatchCmd( CmdNUnityPostRender.init() );
}

void OnApplicationQuit()
{
    FW.dispatchCmd( CmdNUnityApplicationQuit.init() );
}

// Update is called once per frame
void Update()
{
    if(zh == 0){
        zh = 1;
    }
    cdInput.get().onCmdNUpdate();
    FW.dispatchCmd( CmdNUnityUpdate.init() );
}

public static float SCALE() { return Mathf.Abs(ax1); }

public static float gx2wx(float gx) { return ax1 * gx + ax0; }
public static float gy2wz(float gy) { return ay1 * gy + ay0; }
/// <summary>
/// Inverses of the two above; they divide by ax1 or ay1, which stay 0 until start runs.
/// </summary>
public static float wx2gx(float wx) { return (wx      - ax0) / ax1; }
public static float wz2gy(float wz) { return (wz      - ay0) / ay1; }

public static float wx2sx(float wx) { return (wx - wLB.x) * sd2wd; }
public static float wz2sy(float wz) { return (wz - wLB.z) * sd2wd; }

public static float sx2wx(float sx) { return sx / sd2wd + wLB.x; }
public static float sy2wz(float sy) { return sy / sd2wd + wLB.z; }


}
