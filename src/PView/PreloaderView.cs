/*
 * Lays out the preloader screen scaled to a 1024x768 reference, moves the progress bar from load
 * callbacks, and cycles tips without end. takeNext picks a tip and fades it in, onComplete
 * schedules the fade-out, and that tween's completion calls takeNext again.
 */
using UnityEngine;
using GuiView;
using Shared;
using Framework;
using Framework.Tweener;
using Game;
using Test;

namespace PView
{
	public class PreloaderView
	{
		ProgressBar progress;
		GUIText tipText;
		int prevTip = -1;
		/// <summary>
		/// Alpha starts at 0, so the first tip stays invisible until its fade-in tween raises it.
		/// </summary>
		Color col = new Color(0.8f, 0.8f, 0.8f, 0.0f);
		public PreloaderView()
		{
			// Must come first, because positioning assigns tipText, which takeNext writes to.
			positioning();
			this.takeNext(1);
		}
		
		public void onLoadrogress(float _progress, bool _bCompleted)
		{
			if(_bCompleted)
			{
				Tweener.removeTween(onUpdate);
				_progress = 1f;
			}
			
			if (progress != null)
			{
				progress.setProgress2(_progress);
			}
		}
		
		private void takeNext(object _p)
		{
			int n = -1;
			do
			{
				// Rerolls until the tip differs from the last one; with only one tip that tip
				// is kept.
				n = Util.random(0, PreloaderTips.getCount() - 1);
			}while(n == prevTip && PreloaderTips.getCount() > 1);
	
			prevTip = n;
			tipText.text = PreloaderTips.GetText(prevTip);
	
			// _p must be a boxed int used as the delay: the constructor passes 1 and the fade-out
			// passes 0.
			Tweener.addTween(new TweenParams(0, 1, 0.5f, Transition.Type.LINEAR, onUpdate, null, onComplete, null).setDelay((int)_p));
		}
		
		private void onUpdate(float _val, object _p = null)
		{
			col.a = _val;
			if(tipText!=null)
				tipText.material.color = col;
		}
		
		private void onComplete(object _p = null)
		{
			// Fades the tip out after a delay of 8; its completion calls takeNext with 0, which
			// closes the loop.
			Tweener.addTween(new TweenParams(1f, 0f, 0.5f, Transition.Type.LINEAR, onUpdate, null, takeNext, 0).setDelay(8));
		}
		
		private void positioning()
		{
			float screenW = Screen.width;
			float screenH = Screen.height;
			// A uniform scale that fits the reference size inside the screen; for example,
			// 1280x720 gives min(1.25, 0.9375) = 0.9375.
			float scale = Mathf.Min(screenW/1024f, screenH/768f);
			
			float shiftX = screenW/1024f; 
			float shiftY = screenH/768f;
			
			Transform t = GameObject.Find("back").transform;
			Rect pixelInset = t.guiTexture.pixelInset;
			UsefulFunc.scaleRect2(ref pixelInset, scale);
			t.guiTexture.pixelInset = pixelInset;
			Vector3 v;
			v = new Vector3();
			v.Set(0.35351562f, 0.5651042f, t.localPosition.z);
			t.localPosition = v;
			
			t = GameObject.Find("cue_empty").transform;
			pixelInset = t.guiTexture.pixelInset;
			UsefulFunc.scaleRect2(ref pixelInset, scale);
			t.guiTexture.pixelInset = pixelInset;
			v.Set(0.5f, 0.065104164f, t.localPosition.z);
			t.localPosition = v;
			
			Transform t2 = GameObject.Find("cue_full").transform;
			
			progress = new ProgressBar(
				0.5f * screenW - 300f*scale, 
					0.9348958f * screenH - 22f*scale,
					t2.guiTexture.texture,
					scale
			);
			
			progress.setProgress2(0.5f);
			
			// cue_full only supplies the bar's texture and is destroyed after the ProgressBar is
			// built from it.
			UnityEngine.Object.Destroy(GameObject.Find("cue_full"));
			t = GameObject.Find("tfPrg").transform;
			t.guiText.fontSize = (int)(34*scale);
			v.Set(0.5f, 0.078125f, t.localPosition.z);
			t.localPosition = v;
			
			t = GameObject.Find("tfTip").transform;
			t.guiText.fontSize = (int)(35*scale);
			t.guiText.material.color = col;
			v.Set(0.9707031f, 0.921875f, t.localPosition.z);
			t.localPosition = v;
			tipText = t.guiText;
			
		}
		
		public void OnGUI()
		{
			progress.onGui();
		}
	}
}
