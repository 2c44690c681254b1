/*
 * Loads a per-language table of quest texts once, in the static initializer, and fills task
 * templates. "%" becomes a number from _extInfo, and "#" becomes the word form that NumForm picks
 * for that number from three entries of the same table. Ids not handled below are returned as
 * stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using GuiView;
using Shared;
using UnityEngine;
namespace View

{
	public class TaskDesc
	{
		public TaskDesc ()
		{

		}
		
		
		////////////////////////////////////
		private static JsonHash taskDesc = init();
		
		public static JsonHash init(){
			string s = (Resources.Load("txt/TextDesc/Quest/QuestDesc") as TextAsset).text;
			Hashtable o = (Hashtable)JSON.JsonDecode( s );
			taskDesc = (JsonHash)o[Localize.getLang()];
			return taskDesc;
		}
		
		public static string getTaskById(string _taskId,Dictionary<string,int> _extInfo){
			string ss = (string)taskDesc[_taskId];
			if(_taskId == "vs"){
				// Each template reads a fixed key from _extInfo, and a missing key throws
				// KeyNotFoundException.
				int balls =_extInfo["balls"];
				ss = ss.Replace("%",balls.ToString());
				ss = ss.Replace("#", Shared.NumForm.getNumForm(balls,(string)taskDesc["vs1"],(string)taskDesc["vs3"],(string)taskDesc["vs5"]));
			}
			
			if(_taskId == "training"){
				int balls =_extInfo["balls"];
				ss = ss.Replace("%",balls.ToString());
				ss = ss.Replace("#", NumForm.getNumForm(balls,(string)taskDesc["tr1"],(string)taskDesc["tr3"],(string)taskDesc["tr5"]));
			}
			if(_taskId == "points"){
				int points = _extInfo["points"];
				ss = ss.Replace("%",_extInfo["points"].ToString());
				ss = ss.Replace("#", NumForm.getNumForm(points,(string)taskDesc["points1"],(string)taskDesc["points3"],(string)taskDesc["points5"]));
			}
			
			if(_taskId == "balls"){
				int balls = _extInfo["balls"];
				// The number shown is one more than balls, so balls 2 shows 3. With balls 0, the
				// whole text is replaced by the "balls0" entry.
				int need = balls + 1;
				if(need == 1){
					ss = (string)taskDesc["balls0"];
				}else{
					ss = ss.Replace("%",need.ToString());
					ss = ss.Replace("#", NumForm.getNumForm(need,(string)taskDesc["balls1"],(string)taskDesc["balls3"],(string)taskDesc["balls5"]));
				}
			}
			// Any id containing "solid", not only an exact match, gets this substitution on top of
			// any made earlier.
			if(_taskId.IndexOf("solid")!=-1){
				ss = ss.Replace("%",_extInfo["solid"].ToString());
			}
			if(_taskId == "1P1"){
				ss= ss.Replace("%",_extInfo["round"].ToString());
				ss = ss.Replace("#",_extInfo["shots"].ToString());
			}
			return ss;
		}
	}
	
}
