/*
 * Plays configured sounds through a four-level tree: MMC holds groups, a Group holds tracks, a
 * Track holds channels, and each Channel owns one AudioSource. Every node resolves attributes by
 * walking up its parents through IAttributable. A play request goes from MMC to the first group
 * owning the track id, passes the group's trackOverlap and the track's channelOverlap rules, and
 * ends in a new Channel; a destroyed channel reports to its Track, which reports to its Group once
 * no channels remain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Framework.Tweener;

namespace Framework.MMC {
	/// <summary>
	/// Plays one instance of a track's clip; the attrs given to play become its own attributes,
	/// overriding track, group and MMC values for this instance.
	/// </summary>
	public class Channel : IAttributable
	{
		public Channel(AudioSource _src, Track _track, Hashtable _attrs) : base(_track, _attrs, defAttrs)
		{
			asrc = _src;
			if(getTypedAttr("Loop", false))
			{
				asrc.loop = true;
			}
			if(getTypedAttr("Mute", false))
			{
				asrc.volume = 0;
			}
			else{
				Hashtable fadeParams;
				// A FadeIn table replaces the plain Volume setting; for MainMusic the volume goes
				// from 0 to 0.35 over 2 seconds.
				if((fadeParams = getAttr("FadeIn") as Hashtable) != null){
					fade (true, fadeParams)
					;}
				else
					asrc.volume = getTypedAttr ("Volume", 0f);
			}
			FW.addCmdListener<CmdNUnityUpdate>(onCmdNUpdate);
			asrc.Play();
		}
		
		public void stop()
		{
			Hashtable fadeParams;
			// A fade-out runs only when a FadeOut table exists and the channel is not muted;
			// otherwise the channel is destroyed at once.
			if((fadeParams = getAttr("FadeOut") as Hashtable) != null && !getTypedAttr ("Mute", false))
			{
				fade (false, fadeParams);
			}
			else
				destroy ();
		}
		
		public void mute4(bool _b)
		{
			Tweener.Tweener.removeTween (onFadeTween);
			if (_b)
				asrc.volume = 0;
			else
				asrc.volume = getTypedAttr ("Volume", 0f);
		}
		
		/// <summary>
		/// The parent is notified before base.destroy clears parent, or the Track would never learn
		/// the channel is gone.
		/// </summary>
		protected override void destroy ()
		{
			// notify parent
			if(parent is Track)
				(parent as Track).onChannelDestroyed(this);
			
			base.destroy();
			
			if(null != asrc)
			{
				FW.removeCmdListener<CmdNUnityUpdate>(onCmdNUpdate);
				asrc.Stop();
				MonoBehaviour.Destroy(asrc);
			}
			asrc = null;
			
			Tweener.Tweener.removeTween (onFadeTween);
		}
		
		
		private void fade(bool _bIn, Hashtable _attrFade)
		{
			// Missing keys give a full one-second fade, 0 to 1 in and 1 to 0 out; values must be
			// boxed floats and transition a boxed byte.
			float volStart = _attrFade.ContainsKey ("volStart") ? (float)_attrFade["volStart"] : (_bIn ? 0 : 1),
			volEnd = _attrFade.ContainsKey ("volEnd") ? (float)_attrFade["volEnd"] : (_bIn ? 1 : 0),
			time = _attrFade.ContainsKey ("time") ? (float)_attrFade["time"] : 1;
			
			Transition.Type transition = _attrFade.ContainsKey ("transition") ? (Transition.Type)(byte)_attrFade["transition"] : Transition.Type.LINEAR;
			
			asrc.volume = volStart;
			// Only the fade-out tween gets a completion callback, which destroys the channel; a
			// finished fade-in keeps playing.
			Tweener.Tweener.addTween (new TweenParams (volStart, volEnd, time,
			                   transition,
			                   onFadeTween,
			                   null,
			                   _bIn ? null : new TweenParams.CallbackComplete(onFadeOutCompleted)));
		}
		private void onFadeTween(float _vol, object _notused = null)
		{
			asrc.volume = _vol;
		}
		private void onFadeOutCompleted(object _notused = null)
		{
			destroy ();
		}
		
		private void onCmdNUpdate(CmdNUnityUpdate cmd)
		{
			if(null != asrc && !asrc.isPlaying)
			{
				destroy ();
			}
		}
		AudioSource asrc;
		static readonly Hashtable defAttrs = new Hashtable{{"Volume",1f}, {"Loop", false}};
	}
	
	public class Group : IAttributable
	{
		/// <summary>
		/// The "attrs" entry holds the group's own attributes; every other entry is a track keyed
		/// by its id.
		/// </summary>
		public Group(MMC _mmc, Hashtable _tracks): base(_mmc, _tracks["attrs"] as Hashtable, defAttrs)
		{
			foreach(DictionaryEntry de in _tracks)
			{
				if("attrs" != de.Key.ToString())
					tracks[de.Key.ToString()] = new Track(this, de.Value as Hashtable);
			}
		}
		
		public bool hasTrack(string _trackId){ return tracks.ContainsKey(_trackId); }
		public void playTrack(string _trackID, Hashtable _attrs = null)
		{
			if(!tracks.ContainsKey(_trackID))
				return;
			Track track = tracks[_trackID];
			// trackOverlap: "ignore" skips while a track is active, "independent" plays alongside
			// others, "stop" (the default) first stops a different active track, any other value
			// just plays.
			string trackOverlap = getAttr ("trackOverlap") as string;
			
			if("ignore" == trackOverlap)
			{
				if(null != trackActive)
					return;
			}
			else
			if("independent" != trackOverlap)
			{
				if("stop" == trackOverlap && null != trackActive && trackActive != track)
					trackActive.stop();
			}
			track.play (_attrs);
		}
		
		public void stopTrack(string _trackID)
		{
			if(tracks.ContainsKey(_trackID))
			{
				Track t = tracks[_trackID];
				t.stop();
			}
		}
		
		public void mute4(bool _b)
		{
			setAttr("Mute", _b);
			foreach(KeyValuePair<string, Track> t in tracks)
			{
				t.Value.mute4 (_b);
			}
		}
		
		#region parent callbacks
		public void onTrackStarted2Play(Track _track)
		{
			trackActive = _track;
		}
		
		public void onTrackPlayFinished(Track _track)
		{
			if(trackActive == _track)
				trackActive = null;
		}
		#endregion
		
		Track trackActive;
		Dictionary<string, Track> tracks = new Dictionary<string,Track>();
		static readonly Hashtable defAttrs = new Hashtable{{"trackOverlap","stop"},{"Mute",false}};
	}

	// interface for hierarchical trees attrs
	public class IAttributable
	{
		public IAttributable(IAttributable _parent = null, Hashtable _attrs = null, Hashtable _defAttrs = null)
		{
			parent = _parent;
			attrs = _attrs;
			defAttrs = _defAttrs;
		}
		
		protected virtual void destroy ()
		{
			parent = null;
		}
		/// <summary>
		/// Lookup order is own attrs, then the parent's full lookup, then own defaults; under
		/// Environment a channel's Loop resolves to the group's true before its own default false.
		/// </summary>
		protected object getAttr(string _attrname)
		{
			if(null != attrs && attrs.ContainsKey(_attrname))
				return attrs[_attrname];
			if(null != parent)
			{
				object parentAttr = parent.getAttr (_attrname);
				if(null != parentAttr)
					return parentAttr;
			}
			if(null != defAttrs && defAttrs.ContainsKey(_attrname))
				return defAttrs[_attrname];
			return null;
		}
		protected T getTypedAttr<T>(string _attrname, T defValue)
		{
			object attr = getAttr (_attrname);
			// A wrong-typed value yields the fallback: a Volume given as int 1 is not a float, so
			// getTypedAttr("Volume", 0f) returns 0.
			return (null != attr && attr is T) ? (T)attr : defValue;
		}
		protected void setAttr(string _attrname, object _attrval)
		{
			if(null == attrs)
				attrs = new Hashtable();
			attrs[_attrname] = _attrval;
		}
		protected IAttributable parent;
		Hashtable defAttrs;
		Hashtable attrs;
	}
	
	public class MMC : IAttributable
	{
		public MMC(Hashtable _groups) : base(null, _groups["attrs"] as Hashtable, null)
		{
			foreach(DictionaryEntry de in _groups)
			{
				if("attrs" != de.Key.ToString())
					groups[de.Key.ToString()] = new Group(this, de.Value as Hashtable);
			}
		}
		
		public void playSound(string _trackId, Hashtable _attrs = null)
		{
			// Plays in the first group found owning the id; with duplicate ids across groups the
			// choice follows dictionary enumeration order.
			foreach(KeyValuePair<string, Group> g in groups)
			{
				if(g.Value.hasTrack(_trackId))
				{
					g.Value.playTrack(_trackId, _attrs);
					return;
				}
			}
		}
		
		public void stopSound(string _trackId)
		{
			foreach(KeyValuePair<string, Group> g in groups)
			{
				if(g.Value.hasTrack(_trackId))
				{
					g.Value.stopTrack(_trackId);
					return;
				}
			}
		}
		
		// muting groups
		public void muteGroup4(string _groupID, bool _b)
		{
			if(groups.ContainsKey(_groupID))
			{
				groups[_groupID].mute4(_b);
			}
		}
		public void muteAllGroups(bool _bMute)
		{
			foreach(KeyValuePair<string, Group> g in groups)
			{
				g.Value.mute4(_bMute);
			}
		}
		Dictionary<string, Group> groups = new Dictionary<string,Group>();
	}

	
	

	public class Track : IAttributable
	{
		public Track(Group _group, Hashtable _attrs) : base(_group, _attrs, defAttrs)
		{
			aclip = SoundService.get ().getAudioClip (getAttr("Path") as string);
		}
		
		public void play(Hashtable _attrs = null)
		{
			// Muted one-shot tracks are not played at all; muted looping tracks still get a silent
			// channel that unmuting can restore.
			if(getTypedAttr("Mute", false) && !getTypedAttr("Loop", false))
				return;
			// channelOverlap: "ignore" skips while any channel exists, "independent" caps live
			// channels at channelsCount (baraban's 3 drops a fourth play), "stop" clears current
			// channels first.
			string chOverlap = getAttr("channelOverlap") as string;
			if("ignore" == chOverlap)
			{
				if(channels.Count > 0)
					return;
			}
			else
			if("independent" == chOverlap)
			{
				int chCount = (int)getAttr("channelsCount");
				if(channels.Count >= chCount)
					return;
			}
			else
			if("stop" == chOverlap)
			{
				stop ();
			}
			Channel ch = new Channel(SoundService.get ().createAudioSource(aclip), this, _attrs);
			channels.Add(ch);
			
			// notify parent
			(parent as Group).onTrackStarted2Play(this);
		}
		
		public void stop(){
			// bIsForeach makes onChannelDestroyed skip its list edits while channels are iterated,
			// since removing during the foreach would throw; a channel still fading out is dropped
			// here and not found later.
			bIsForeach = true;
			foreach(Channel ch in channels)
			{
				ch.stop();
			}
			channels.Clear ();
			
			// notity parent
			(parent as Group).onTrackPlayFinished(this);
			bIsForeach = false;
		}
		
		public void mute4(bool _b)
		{
			foreach(Channel ch in channels)
			{
				ch.mute4(_b);
			}
		}
		
		#region parent callbacks
		public void onChannelDestroyed(Channel _ch)
		{
			if(bIsForeach)	// doing stopSound for all channels in stop()
				return;
			
			int idx;
			if( (idx = channels.IndexOf(_ch)) != -1)
				channels.RemoveAt(idx);
			// When the last channel goes, the Group hears the track finished.
			if(channels.Count == 0)
				(parent as Group).onTrackPlayFinished(this);
		}
		#endregion
		
		AudioClip aclip;
		bool bIsForeach = false;
		List<Channel> channels = new List<Channel>();
		static readonly Hashtable defAttrs = new Hashtable{{"channelOverlap", "independent"}, {"channelsCount", 128}};
	}
	}
