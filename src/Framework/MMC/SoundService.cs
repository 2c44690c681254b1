/*
 * Builds the sound tree from a fixed configuration table and is the single entry point for
 * playing, stopping and muting sounds by id, passing each call to the MMC it holds. It also caches
 * loaded clips by resource path and attaches a new AudioSource to the camera object for each
 * channel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Framework.Tweener;

namespace Framework.MMC {
	public class SoundService
	{
		public SoundService()
		{
			// singleton is set before setupParams because each Track built inside it calls
			// SoundService.get() to load its clip. Collision has no "attrs", so its trackOverlap
			// falls back to "stop": playing CollisionWeak stops an active CollisionStrong.
			singleton = this;
			
			// creatin mmc'
			setupParams(
				new Hashtable
				{	
					{
						"Environment",
						new Hashtable
						{
							{"attrs",			new Hashtable{{"Loop",true},{"Volume",0.35f},{"trackOverlap","independent"}}},
							{"MainMusic",		new Hashtable{
									{"Path","sound/Music"},
									{"FadeIn", new Hashtable{{"time",2f},{"volStart",0.0f},{"volEnd",0.35f}}},
									{"FadeOut", new Hashtable{{"time",2f},{"volStart",0.35f},{"volEnd",0.0f}}}
								}
							},
							{"Ambient",		new Hashtable{
									{"Path","sound/Env"},
									{"FadeIn", new Hashtable{{"time",5f},{"volStart",0.0f},{"volEnd",0.35f}}},
									{"FadeOut", new Hashtable{{"time",5f},{"volStart",0.35f},{"volEnd",0.0f}}}
								}
							}
						}
					},
					{
						"GameUI",
						new Hashtable
						{
							{"baraban", 		new Hashtable{{"Path", "sound/baraban"},{"Volume",0.1f},{"channelOverlap","independent"},{"channelsCount",3}}}
						}
					},
						
					{
						"GameEvents",
						new Hashtable
						{
							{"attrs",			new Hashtable{{"trackOverlap","independent"}}},
							
							{"Coins", 			new Hashtable{{"Path", "sound/Coins"},{"Volume",0.6f}}},
							{"GameWin",			new Hashtable{{"Path", "sound/GameWin"},{"Volume",0.5f}}},
							{"GameLoose",			new Hashtable{{"Path", "sound/GameLoose"},{"Volume",0.5f}}}
							
						}
					},
					
					{
						"Collision",
						new Hashtable
						{
							{"CollisionStrong", new Hashtable{{"Path", "sound/SndBallCollision2"}}},
							{"CollisionWeak", new Hashtable{{"Path", "sound/SndBallCollision1"},{"channelsCount",2}}},
							{"WallWeak", new Hashtable{{"Path", "sound/WallWeak"},{"channelsCount",2}}},
							{"BallInside1", new Hashtable{{"Path", "sound/BallInside1"},{"Volume",0.6f}}},
							{"BallInside2", new Hashtable{{"Path", "sound/BallInside2"},{"Volume",0.3f}}},
							{"StrikeStrong", new Hashtable{{"Path", "sound/StrikeStrong"}}},
							{"StrikeWeak", new Hashtable{{"Path", "sound/StrikeWeak"}}},
							{"SndPlace", new Hashtable{{"Path", "sound/SndPlace"},{"Volume",1f}}},
							{"SndFoul", new Hashtable{{"Path", "sound/SndFoul"},{"Volume",0.6f}}}
						}
					}
				}
			);
		}
		
		public static SoundService get(){ return singleton; }
		
		// creates MMC
		public void setupParams (Hashtable _groups)
		{
			mmc = new MMC(_groups);
		}
		
		/// <summary>
		/// Every call adds another AudioSource component to the camera's object; Channel.destroy
		/// removes it when the channel ends.
		/// </summary>
		public AudioSource createAudioSource(AudioClip _aclip)
		{
			AudioSource asrc = BillCamera.get ().gameObject.AddComponent<AudioSource>();
			asrc.clip = _aclip;
			return asrc;
		}
		
		/// <summary>
		/// Shared across instances; a failed load is not cached, so the same missing path is
		/// retried on each call.
		/// </summary>
		static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
		
		public AudioClip getAudioClip (string _path)
		{
			if(clips.ContainsKey(_path))
				return clips[_path];
            
			AudioClip aclip = (AudioClip)Resources.Load(_path);
			if(null != aclip)
				clips.Add(_path, aclip);
			return aclip;
		}
		
		public void playSound(string _trackId, Hashtable _attrs = null, float _delay = 0)
		{
			// With a delay, a linear 0-to-1 tween over _delay seconds acts as a timer: its step
			// callback does nothing, and on completion the track id and attrs come back through
			// the params array.
			if(0 == _delay)
				mmc.playSound (_trackId, _attrs);
			else{
				Tweener.Tweener.addTween (
                new TweenParams(0,1,_delay,Transition.Type.LINEAR,
                                delegate(float _val, object _params) {}, // OnTween
                                null, // OnStarted
                                delegate(object _params) {
                                    object[] a = _params as object[];
                                    mmc.playSound(a[0] as string, a[1] as Hashtable);},
                                new object[]{_trackId, _attrs}  // params for OnComplite function
                ));
            }
		}

    	public void stopSound(string _trackId)
		{
			mmc.stopSound(_trackId);
		}
		
		public void muteGroup4(string _groupID, bool _b)
		{
			mmc.muteGroup4(_groupID, _b);
		}

		public void muteSound(bool _bMute)
		{
			isMute = _bMute;
			// Each group's Mute attribute is set, so later one-shot plays are skipped and later
			// looping channels start silent.
			mmc.muteAllGroups(_bMute);
		}
		
		private static SoundService singleton;
		private MMC mmc;
		private bool isMute;
			
	}
	
}
