using System;
using UnityEngine;
using Framework;

namespace Bill.Ui{
	/// <summary>
	/// FPS counter, shown only in debug builds; it averages the per-frame rate over intervals of
	/// updateInterval seconds.
	/// </summary>
	public class WndFPS : Window
	{
	public WndFPS(uint _zOrder) : base(0, _zOrder)
	{
		timeleft = updateInterval;
		m_guiText = trnsfrm.FindGui("tf").guiText;
		m_guiText.fontSize = 20;
		m_guiText.trnsfrm.localPosition = MyVector2.set(0.0f,1.0f);
		m_guiText.enabled = UnityEngine.Debug.isDebugBuild;

		FW.addCmdListener<CmdNUnityUpdate>( new EvListener<CmdNUnityUpdate>( this.onUpdate ));
	}

	public float updateInterval = 0.5F;
	float accum   = 0; // FPS accumulated over the interval
	int   frames  = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	private IGuiText m_guiText;
	
	void onUpdate(CmdNUnityUpdate _cmd)
	{
		// Check if the seconds passed
		timeleft -= Time.deltaTime;
		// The per-frame rate is scaled by timeScale. A frame with zero deltaTime would add
		// infinity.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		// Interval ended - update GUI text
		if (timeleft <= 0.0)
		{
			// Mean of the per-frame rates, not frames over elapsed time. For example, frames at
			// 0.02 s and 0.04 s give (50+25)/2 = 37.5.
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			m_guiText.text = format;
			
			// Colour bands: red below 10, yellow below 30, green otherwise.
			if(fps < 10)
				m_guiText.material.color = Color.red;
			else
			if(fps < 30)
				m_guiText.material.color = Color.yellow;
			else
				m_guiText.material.color = Color.green;

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}


	}

	}
	
}
