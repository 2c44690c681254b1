/*
 * Start builds the preloader view and loads scene scn, reporting progress to that view; OnGUI
 * draws the view, and each Update dispatches CmdNUnityUpdate.
 */
using UnityEngine;
using Framework;
using PView;
using GuiView;

public class MbPreloader : MonoBehaviour 
{
	static PreloaderView pView;

	void Start () 
    {
		MbPreloader.pView = new PreloaderView();
		GameObject go = GameObject.Find("Cube");
		Preloader.loadScene("scn", new Preloader.LOAD_PROGRESS_CHANGED( pView.onLoadrogress ), go);
	}

	public void OnGUI()
	{
		pView.OnGUI();
	}

	void Update()
	{
		FW.dispatchCmd(CmdNUnityUpdate.init());
	}
}
