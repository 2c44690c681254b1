/*
 * Abstract multiplayer client that turns string messages into typed calls on subclass hooks. Every
 * constructed instance replaces the static reference that get() returns, so the most recently
 * created client answers the platform services' opponent queries. A malformed invitation message
 * is dropped. Room messages instead fall back to zero values and still reach the hooks. The
 * opponent property is cleared on connect and on disconnect; nothing in this class assigns it a
 * player.
 */
using System;

using UnityEngine;
using Bill;

namespace com.renvoto.gameplus
{	
	public abstract class _GpMultiplayerClient : IGpClient
	{
		// statics
		private static _GpMultiplayerClient _inst = null;

		// abstract methods
        public abstract void onInvitationReceived(IGpPlayer _inviter, string _invitationId);
        public abstract void onRoomConnected(int roomId, int socket);
        public abstract void onRoomCreated(int roomId, int socket, long timestampmillis);
        public abstract void onRoomDisconnected();
        public abstract void onRealTimeMessageReceived(string _msg);
        public abstract void onSwitchToWaitScreen(bool bWait);
        public abstract void onOpponentLoaded(IGpPlayer opp);
        public abstract void onOpponentLoaded2(string oppQid);




        public _GpMultiplayerClient()
		{
			// Overwrites any earlier instance; get() returns null until the first client is
			// created.
			_inst = this;		
		}


        public IGpPlayer opp
		{
			get;
			private set;			
		}


        public static _GpMultiplayerClient get()
        {
            return _inst;
        }


        // callbacks /////////////////
        public void _onRealTimeMessageReceived(string _msg)
        {
            onRealTimeMessageReceived(_msg);
        }


        public void _onInvitationReceived(string _str)
        {
            string id, name, uriPhotoSmall, uriPhotoBig, invitationId;
            try
            {
                // Needs five fields: id, name, small and big photo URIs, invitation id; a shorter
                // message is dropped and the hook is not called.
                string[] arrInv = split(_str);
                id = arrInv[0];
                name = arrInv[1];
                uriPhotoSmall = arrInv[2];
                uriPhotoBig = arrInv[3];
                invitationId = arrInv[4];
            }
            catch (System.Exception)
            {
                return;
            }

            // The inviter is built with the fixed fnPhoto value "inviter".
            onInvitationReceived(new _GpPlayer(id, name, "inviter", uriPhotoSmall, uriPhotoBig), invitationId);
        }


		public void _onRoomDisconnected(string _arg)
        {
			this.opp = null;

            onRoomDisconnected();
        }


        public void _onRoomConnected(string _str)
        {
			this.opp = null;

            // Both values start at zero because parse failures are swallowed. If the first field
            // is 7 and the second is missing, the result is room 7 and socket 0. If the first
            // field is not a number, both stay 0.
            int roomId = 0, socket = 0;
            try
            {
                string[] strarr = split(_str);
                roomId = Convert.ToInt32(strarr[0]);
                socket = Convert.ToInt32(strarr[1]);
            }
            catch (System.Exception)
            {
            }

            onRoomConnected(roomId, socket);
        }


		public void _onRoomCreated(string _str)
        {
            // Same fallback as room connect: fields parse in order, and the first failure leaves
            // that value and every later one at zero.
            int roomId = 0, socket = 0;
            long millis = 0;
            try
            {
                string[] strarr = split(_str);
                roomId = Convert.ToInt32(strarr[0]);
                socket = Convert.ToInt32(strarr[1]);
                millis = Convert.ToInt64(strarr[2]);
            }
            catch (System.Exception)
            {
            }

            onRoomCreated(roomId, socket, millis);
        }
        

		public void _onSwitchToWaitScreen(string _arg)
		{
            // Only the exact string "1" means true; "0", "true" and null all give false.
            onSwitchToWaitScreen(_arg == "1");
        }


        public void _onOppLoaded(string _oppQid)
        {
            onOpponentLoaded2(_oppQid);
        }
    }
}
