/*
 * Event data for a newly created ball: its id, a PhysState and the createOnStart flag.
 */
namespace Phys
{
    public class EventBallCreated
    {
        public int id;
        public PhysState state;
        public bool createOnStart;

        public EventBallCreated(int _id, PhysState _state, bool _createOnStart)
        {
            id = _id;
            state = _state;
            createOnStart = _createOnStart;
        }
    }
}
