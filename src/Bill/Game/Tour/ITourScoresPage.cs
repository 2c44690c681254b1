/*
 * One page of a top's scores, read by zero-based index, telling whether the viewer is on it.
 */
namespace Bill.Game.Tour
{
    public interface ITourScoresPage
    {
        bool getIsPageContainsViewer();
        int getPageNumScores();
        ITourScore getPageScore(int index0based);
    }
}
