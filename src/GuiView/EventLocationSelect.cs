/*
 * Event carrying the selected location's zero-based list index.
 */
namespace GuiView
{
    public class EventLocationSelect
    {
        public int locId;

        public EventLocationSelect(int _locId)
        {
            locId = _locId;
        }
    }
}
