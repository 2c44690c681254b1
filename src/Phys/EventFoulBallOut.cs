/*
 * Marker event with no data; its type alone carries the meaning.
 */
namespace Phys
{
    public class EventFoulBallOut
    {
        public EventFoulBallOut()
        {
        }
    }
}
