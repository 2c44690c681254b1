/*
 * Player with id, viewer check and display name, plus small or big photo loads reported to a
 * callback.
 */
namespace com.renvoto.gameplus {
	public interface  IGpPlayer
	{
		string getId();
		bool getIsViewer();
		string getDisplayName();
		void loadPhotoSmall(IGpPlayerPhotoLoaded callback);
		void loadPhotoBig  (IGpPlayerPhotoLoaded callback);
	}
}
