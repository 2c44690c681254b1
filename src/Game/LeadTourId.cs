/*
 * Turns each room-creation timestamp into a tour index via TourInstance, stores it and reports it
 * to the callback; getTourId returns -1 until the first room is created.
 */
using Framework;
using Bill.Game.Tour;


namespace Game
{
	public class LeadTourId
	{
		public delegate void CallbackTourInd(int _tourInd);






		private CallbackTourInd		callFunc;
		private int 				tourId = -1;
		

		public LeadTourId(CallbackTourInd _callFunc)
		{
			callFunc = _callFunc;

			FW.addCmdListener<CmdRoomCreated>(onCmdRoomCreated);
		}


		private void onCmdRoomCreated(CmdRoomCreated _cmd)
		{
			tourId = (int)TourInstance.get().getTopIndexByStamp(_cmd.getCreatedStamp());

			callFunc((int)tourId);
		}


		public int getTourId()
		{
			return tourId;
		}
	}
}
