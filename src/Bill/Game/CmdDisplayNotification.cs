/*
 * Carries a notification type and its text to command listeners. init reuses the instance returned
 * by CmdSingleton.get() and overwrites its fields, and builds a new one only when get() gives
 * null.
 */
using UnityEngine;
using Framework;
using Framework.MMC;
using com.renvoto.gameplus;

namespace Bill.Game
{
	public class CmdDisplayNotification : CmdSingleton<CmdDisplayNotification>
	{
		private NotificationType type;
		private string text;
		public CmdDisplayNotification(){}
		public NotificationType getType(){return this.type;}
		public string getText(){return this.text;}
		
		public static CmdDisplayNotification init(NotificationType _type, string _text)
		{
			CmdDisplayNotification res = CmdSingleton<CmdDisplayNotification>.get()?? new CmdDisplayNotification();
			res.type = _type;
			res.text = _text;
			return res;
		}
	}
}
