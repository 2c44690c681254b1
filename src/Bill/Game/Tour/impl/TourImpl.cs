/*
 * Runs tournaments on two alternating boards. submit packs the tournament index above the score
 * and sends even indices to GPLEAD_INDEX_EVEN and odd ones to GPLEAD_INDEX_ODD. loadTops asks for
 * the first page with 0, then onTopLoaded asks with 1; each reply arrives through
 * TourGpLeadClient, and the client then gets both tops. A tag passed as the custom int lets
 * replies to older requests be ignored. The wrapper classes unpack the index and score from
 * Gameplus pages.
 */
using System;
using Framework.misc;
using com.renvoto.gameplus;

namespace Bill.Game.Tour.impl
{
    public class MyTour : ITour
    {
        private const int GPLEAD_INDEX_EVEN = 0, GPLEAD_INDEX_ODD = 1;
        private const int PAGE_SIZE = 25;

        private ITourClient mClient;
        /// <summary>
        /// Request tag whose parity marks the step: from 0, loadTops sends 2, the reply to 2 sends
        /// 3, the reply to 3 reaches the client, and the next loadTops moves 3 to 4.
        /// </summary>
        private int lastLoadPageCustomInt;

        private ITourTop evenTop;

        private static MyTour mInstance = null;

        private MyTour()
        {
        }

        public static MyTour get()
        {
            if (mInstance == null)
            {
                mInstance = new MyTour();
            }
            return mInstance;
        }

        public void loadTops()
        {
            // Adding 2 to an even tag or 1 to an odd one always gives a new even tag above any
            // request in flight.
            Gameplus.getLeaderboards().loadTopScoresPage(0, GameplusLeaderboardScope.GLOBAL_ALLTIME, PAGE_SIZE, lastLoadPageCustomInt += lastLoadPageCustomInt % 2 == 0 ? +2 : 1);
        }

        public void onTopLoaded(ITourTop top, int custom_int)
        {
            // Replies carrying an older tag are dropped.
            if (custom_int != lastLoadPageCustomInt) return;

            if (lastLoadPageCustomInt % 2 == 0)
            {
                evenTop = top;
                Gameplus.getLeaderboards().loadTopScoresPage(1, GameplusLeaderboardScope.GLOBAL_ALLTIME, PAGE_SIZE, lastLoadPageCustomInt += 1);
                return;
            }

            if (mClient != null)
            {
                // The higher tournament index goes first; an empty page has index -1 and so comes
                // after a board with scores.
                if (evenTop.getTopIndex() > top.getTopIndex())
                {
                    mClient.onTopsLoaded(evenTop, top);
                }
                else
                {
                    mClient.onTopsLoaded(top, evenTop);
                }
            }
        }

        public void setClient(ITourClient client)
        {
            mClient = client;
        }

        /// <summary>
        /// Example: topIndex 3 and score 1000 give 3 * 2^48 + 1000 = 844424930132968, sent to
        /// GPLEAD_INDEX_ODD.
        /// </summary>
        public void submit(int topIndex, long score)
        {
            // Bits 48..62 hold the tournament index and the lower 48 bits hold the score. The
            // sign bit stays clear, so ranking follows the index first and then the score.
            long topVal = (long)(topIndex & 0x7FFF) << 48;
            // A score of 2^48 or more would overwrite the index bits.
            long rankVal = topVal | (long)score;

            IGpLeaderboards lead = Gameplus.getLeaderboards();
            if (lead != null)
            {
                lead.submitScore(topIndex % 2 == 0 ? GPLEAD_INDEX_EVEN : GPLEAD_INDEX_ODD, rankVal, String.Empty);
            }
        }

        /// <summary>
        /// 604800 is the number of seconds in seven days, so this counts weeks from the fixed
        /// reference second, rounding up: 1 second or 604800 seconds after it both give 1.
        /// </summary>
        public uint getTopIndexByStamp(long unixstampmillis)
        {
            long unixstamp = unixstampmillis / 1000;
            double top = ((double)(unixstamp - 1387572723L) / 604800.0);
            return (uint)Math.Ceiling(top);
        }        
    }

    public class MyTourScore : ITourScore
    {
        private IGpLeadUsrScore mScore;

        public MyTourScore(IGpLeadUsrScore score)
        {
            mScore = score;
        }

        IGpPlayer ITourScore.getOwner()
        {
            return mScore.getOwner();
        }

        long ITourScore.getScore()
        {
            // Strips the index bits and keeps the 48-bit score.
            return (long)(mScore.getScore() & 0xFFFFFFFFFFFF);
        }

        long ITourScore.getRank()
        {
            return mScore.getRank();
        }

        long ITourScore.getTimestampMillis()
        {
            return mScore.getTimestampMillis();
        }
    }

    public class MyTourScoresPage : ITourScoresPage
    {
        private IGpLeadScoresPage mPage;

        public MyTourScoresPage(IGpLeadScoresPage page)
        {
            mPage = page;
        }

        bool ITourScoresPage.getIsPageContainsViewer()
        {
            return mPage.getIsPageContainsViewer();
        }

        int ITourScoresPage.getPageNumScores()
        {
            return mPage.getPageNumScores();
        }

        ITourScore ITourScoresPage.getPageScore(int index0based)
        {
            return null == mPage.getPageScore(index0based) ? null : new MyTourScore(mPage.getPageScore(index0based));
        }
    }

    public class MyTourTop : ITourTop
    {
        private IGpLeadScoresPage mPage;
        private int topIndex = -1;

        public MyTourTop(IGpLeadScoresPage page)
        {

            mPage = page;
            if (mPage.getPageNumScores() > 0)
            {
                IGpLeadUsrScore score = mPage.getPageScore(0);
                // Bits 48..62 of the first entry, as in 844424930132968 >> 48 = 3; an empty page
                // keeps -1.
                topIndex = (int)(0x7FFF & (score.getScore() >> 48));
            }
        }

        int ITourTop.getTopIndex()
        {
            return topIndex;
        }

        long ITourTop.getTopScoresCount()
        {
            return mPage.getLeadNumScores();
        }

        ITourScore ITourTop.getViewerScoreIfAny()
        {
            return mPage.getViewerScoreIfAny() == null ? null : new MyTourScore(mPage.getViewerScoreIfAny());
        }

        ITourScoresPage ITourTop.getFirstPage()
        {
            return new MyTourScoresPage(mPage);
        }
    }

    public class TourGpLeadClient : GpLeaderboardsClient
    {
        public override void onScoresPageLoaded(IGpLeadScoresPage scoresPage)
        {
            // The page's custom int is checked by onTopLoaded against the latest tag.
            MyTour.get().onTopLoaded(new MyTourTop(scoresPage), scoresPage.getCustomInt());
        }
    }
}
