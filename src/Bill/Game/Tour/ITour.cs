/*
 * Tops contract: load them, set the client, submit a score, and map a millisecond stamp to a top
 * index.
 */
namespace Bill.Game.Tour
{
    public interface ITour
    {
        void loadTops();
        void setClient(ITourClient client);
        void submit(int topIndex, long score);
        uint getTopIndexByStamp(long unixstampmillis);
    }
}
