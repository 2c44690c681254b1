/*
 * Global registry that drives tweens from the framework's per-frame update command and holds at
 * most one tween per update callback. Adding a tween for a callback already present replaces and
 * restarts it. It subscribes itself to updates on the first addTween. During onUpdate's loop,
 * additions and removals are queued and applied afterwards, removals first. A tween re-added for
 * the same callback, for instance from its completion callback, therefore survives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework.Tweener
{
    public static class Tweener
    {
        private static Dictionary<TweenParams.Callback, TweenModifier> tweens = new Dictionary<TweenParams.Callback, TweenModifier>();

        private static bool isOnUpdate=false;
        private static List<TweenParams> addedElems = new List<TweenParams>();
        private static List<TweenParams.Callback> delElems = new List<TweenParams.Callback>();


        private static bool bSubscribed=false;
        public static void addTween(TweenParams _params) {
          if (!bSubscribed) {
            bSubscribed = true;
            FW.addCmdListener<CmdNUnityUpdate>(onUpdate);
          }
          if (isOnUpdate)
          {
            // Changing the dictionary while onUpdate enumerates it would throw, so the add is
            // queued.
            addedElems.Add(_params);
            return;
          }
          if (tweens.ContainsKey(_params.updateFunc))
          {
              tweens[_params.updateFunc] = new TweenModifier(_params);
          }else
          {
              tweens.Add(_params.updateFunc, new TweenModifier(_params));
          }
        }

        public static void removeTween(TweenParams.Callback _func)
        {
          if (isOnUpdate) { 
            delElems.Add(_func);
            return;
          }
          tweens.Remove(_func);
        }

        public static bool hasTween(TweenParams.Callback _func)
        {
            // Tweens queued during an update are not reported until that update ends.
            return tweens.ContainsKey(_func);
        }

        public static void onUpdate(CmdNUnityUpdate _cmd) {
          isOnUpdate = true;
          float t = Time.time;
          foreach (var item in tweens)
          {
            TweenModifier m=item.Value;
            // Skips tweens already removed earlier in this same update.
            if(delElems.Contains(item.Key)) continue;
            if (m.update(t)==1){
              delElems.Add(item.Key);
            }
          }
          isOnUpdate = false;
          foreach (var item in delElems) {
            removeTween(item);
          }
          delElems.Clear();
          foreach (var item in addedElems) {
            addTween(item);
          }
          addedElems.Clear();
        }
    }
}
