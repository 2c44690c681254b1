/*
 * Receives list item touch states together with the id of the touch zone involved, typed object
 * like ITouchZone.id.
 */
namespace Framework
{
	public interface ITouchableListItem
	{
		void onTouchEvent(ListItemState _state, object _tchZoneID);
	}
}
