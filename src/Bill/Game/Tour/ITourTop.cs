/*
 * One top: its index, total score count, the viewer's own score if present, and its first page.
 */
namespace Bill.Game.Tour
{
    public interface ITourTop
    {
        int getTopIndex();
        long getTopScoresCount();
        ITourScore getViewerScoreIfAny();
        ITourScoresPage getFirstPage();
    }
}
