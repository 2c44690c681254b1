/*
 * Leaderboard data types and services. They cover a page of scores, a single score entry, an
 * Android service that forwards requests to a bridge, an editor service that fabricates pages, and
 * the client base that rebuilds pages from a stream of delimited strings. On Android a request
 * goes out through the bridge, and results come back through Gameplus as a begin call, one call
 * per score and an end call. The client then hands the finished page to onScoresPageLoaded. Tags
 * are encoded on submit and decoded on load through a shared base instance reached with a static
 * get().
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace com.renvoto.gameplus
{
	//--LDRBRD-SCOPE-IMPL-------------------------------------------------------

    public class _GpLeadScoresPage : com.renvoto.gameplus.IGpLeadScoresPage
    {
        //+ interface 'IGpLeadScoresPage'

        bool IGpLeadScoresPage.getIsPageContainsViewer()
        {
            return bPageContainsVwr;
        }
        IGpLeadUsrScore IGpLeadScoresPage.getViewerScoreIfAny()
        {
            return vwrScore;
        }
        
        void IGpLeadScoresPage.loadNextPage()
        {
        }
        void IGpLeadScoresPage.loadPrevPage()
        {
        }
        
        int IGpLeadScoresPage.getLeadIndex0based()
        {
            return leadIndex0based;
        }
        int IGpLeadScoresPage.getCustomInt()
        {
            return customInt;
        }
        GameplusLeaderboardScope IGpLeadScoresPage.getLeadScope()
        {
            return leadScope;
        }
        long IGpLeadScoresPage.getLeadNumScores()
        {
            return leadNumScores;
        }
        int IGpLeadScoresPage.getPageNumScores()
        {
            return this.scores.Count;
        }
        IGpLeadUsrScore IGpLeadScoresPage.getPageScore(int index0based)
        {
            // Out-of-range indices, negatives included, return null instead of throwing.
            return (index0based >= 0 && index0based < scores.Count) ? scores[index0based] : null;
        }
        //-
        
        public _GpLeadScoresPage(int _leadIndex0based, int _customInt,
                                 GameplusLeaderboardScope _leadScope,
                                 long _leadNumScores,
                                 IGpLeadUsrScore _vwrScore)
        {
            leadIndex0based = _leadIndex0based;
            customInt = _customInt;
            leadScope = _leadScope;

            leadNumScores = _leadNumScores;

            // Starts false even when a viewer score is given. Only addScore can set it, so the
            // viewer score passed here counts only if it is also added as a row.
            bPageContainsVwr = false;
            vwrScore = _vwrScore;
        }
        //+internal
        public void addScore(IGpLeadUsrScore score)
        {
            scores.Add(score);
            // OR-assignment means the flag stays true once any added score belongs to the viewer.
            // Scores with no owner don't count.
            bPageContainsVwr |= (score.getOwner() != null && score.getOwner().getIsViewer());
        }
        //--

        private int leadIndex0based = 0;
        private int customInt = 0;

        private GameplusLeaderboardScope leadScope;
        private long leadNumScores;
        private bool bPageContainsVwr;
        private IGpLeadUsrScore vwrScore;

        private List<IGpLeadUsrScore> scores = new List<IGpLeadUsrScore>();
    }

    /// <summary>
    /// A fixed record of one leaderboard entry, with every value set by the constructor.
    /// </summary>
    public class _GpLeadUsrScore : com.renvoto.gameplus.IGpLeadUsrScore
    {
        //+ interface 'IGpLeadUsrScore'
        
        IGpPlayer	IGpLeadUsrScore.getOwner()
        {
            return owner;
        }
        long	IGpLeadUsrScore.getScore()
        {
            return score;
        }
        long    IGpLeadUsrScore.getRank()
        {
            return rank;
        }
        string	IGpLeadUsrScore.getScoreTag()
        {
            return tag;
        }
        long	IGpLeadUsrScore.getTimestampMillis()
        {
            return timestampMillis;
        }
        //-

        //+ ctor
        public _GpLeadUsrScore(IGpPlayer _owner, long _score, long _rank, string _tag, long _timestampMillis)
        {
            owner = _owner;
            score = _score;
            rank  = _rank;
            tag = _tag;
            timestampMillis = _timestampMillis;
        }
        //-ctor
        
        private IGpPlayer owner;
        private long score;
        private long rank;
        private string tag;
        private long timestampMillis;
    }

	//--LDRBRD-CLIENT-SERVICE-------------------------------------------------------

    //+ android
	public class _GpLeaderboardsServiceAndroid : _GpLeaderboardsServiceBase, IGpService, IGpLeaderboards
	{
		void IGpLeaderboards.submitScore (int ldrbrdIndex0based, long score, string tag)
		{
            // The tag is encoded before sending, and decodeTag reverses it when scores are loaded.
            android.callAndroid( "submitScore", ldrbrdIndex0based, score, encodeTag(tag,score) );
		}
		void IGpLeaderboards.displayLeaderboard (int ldrbrdIndex0based)
		{
			android.callAndroid( "displayLeaderboard", ldrbrdIndex0based );
		}
		void IGpLeaderboards.loadTopScoresPage (int ldrbrdIndex0based, GameplusLeaderboardScope leadScope, int pageSize, int customInt)
		{
			// Both page requests call the same bridge method. The third argument is 1 for top
			// scores, which also carry customInt, and 2 for viewer-centred pages, which send no
			// customInt.
			android.callAndroid( "loadScoresPage", ldrbrdIndex0based, (int)leadScope, 1, pageSize, customInt );
		}
		void IGpLeaderboards.loadVwrCenteredScoresPage (int ldrbrdIndex0based, GameplusLeaderboardScope leadScope, int pageSize)
		{
			android.callAndroid( "loadScoresPage", ldrbrdIndex0based, (int)leadScope, 2, pageSize );
		}
        
        // +internal
        private com.renvoto.gameplus.utils.GpAndroidService android = new com.renvoto.gameplus.utils.GpAndroidService( "getLeaderboards" );
	}

    //+ editor
	public class _GpLeaderboardsServiceEditor : _GpLeaderboardsServiceBase, IGpService, IGpLeaderboards
    {
        //+ interface 'IGpLeaderboards'

        void IGpLeaderboards.submitScore (int ldrbrdIndex0based, long score, string tag) {}
        void IGpLeaderboards.displayLeaderboard (int ldrbrdIndex0based) {}
        void IGpLeaderboards.loadVwrCenteredScoresPage (int ldrbrdIndex0based, GameplusLeaderboardScope ldrbrdScope, int pageSize) {}
        /// <summary>
        /// Builds a fake page synchronously and hands it straight to the client, skipping the
        /// begin/score/end sequence. The page always reports index 0, GLOBAL_WEEKLY and 999 total
        /// scores, whatever was asked.
        /// </summary>
        void IGpLeaderboards.loadTopScoresPage( int ldrbrdIndex0based, GameplusLeaderboardScope scope, int pageSize, int customInt )
        {
            _GpLeadScoresPage leadPage;
            if (0 == ldrbrdIndex0based)
            {
                _GpLeadUsrScore vwrScore =
                    new _GpLeadUsrScore(new _GpPlayer("1", "Vwr", "FakePhotoPath", string.Empty, string.Empty), 33, 21, "QOQ", 0);
                leadPage = new _GpLeadScoresPage(0, customInt, GameplusLeaderboardScope.GLOBAL_WEEKLY, 999, vwrScore);

                _GpPlayer fakePlayer = new _GpPlayer("1", "Name", "FakePhotoPath", string.Empty, string.Empty);
                for (int i = 0; i < 20; i++)
                {
                    if (i+1 == 21)
                        leadPage.addScore(vwrScore);
                    // Leaderboard 0 gets twenty entries from one shared fake player, with ranks 1
                    // to 20 and scores from 999 down to 980.
                    leadPage.addScore( new _GpLeadUsrScore(fakePlayer, 999-i, i+1, "QOQ", 0) );
                }
            }
            else
            {
                _GpLeadUsrScore vwrScore =
                    new _GpLeadUsrScore(new _GpPlayer("1", "Vwr", "FakePhotoPath", string.Empty, string.Empty), 330, 2, "QOQ", 0);
                leadPage = new _GpLeadScoresPage(0, customInt, GameplusLeaderboardScope.GLOBAL_WEEKLY, 999, vwrScore);
                
                for (int i = 0; i < 20; i++)
                {
                    // Here the viewer takes rank 2 (i = 1), which sets the page's contains-viewer
                    // flag. Other rows score 11900 - i*10, so i = 0 gives 11900 and i = 19 gives
                    // 11710.
                    if (i+1 == 2)
                    {
                        leadPage.addScore( vwrScore );
                    }
                    else
                    {
                        _GpPlayer fakePlayer = new _GpPlayer("2", "AAA"+i, "FakePhotoPath", string.Empty, string.Empty);
                        leadPage.addScore( new _GpLeadUsrScore(fakePlayer, 11900-i*10, i+1, "QOQ", 0) );
                    }
                }
            }
            
            client.onScoresPageLoaded( leadPage );
        }

        //--internal-------------------------------------------

        _GpLeaderboardsClient client;
        /// <summary>
        /// Results are delivered straight to this client, so it must be supplied.
        /// </summary>
        public _GpLeaderboardsServiceEditor(_GpLeaderboardsClient _client)
        {
            client = _client;
        }
    }
	
	//--BASE--------------------------------------------------------------------

    //+ base-impl
    public abstract class _GpLeaderboardsClient : IGpClient
	{
		protected _GpLeaderboardsClient() {}
		public abstract void onScoresPageLoaded( IGpLeadScoresPage scoresPage );
		public abstract string[] getIosLeaderboardIDs();
        //- abstract---------------------------------------------
        private _GpLeadScoresPage page = null;
        /// <summary>
        /// A per-page row counter that gives each row's player a distinct third argument: lead0,
        /// lead1 and so on. Each begin call resets it.
        /// </summary>
        private int iZh = 0;
        //+ callbacks
        public void _onScoresPageLoadedBeg(string _str)
        {
            // break in the middle cause did not end the previous page
            if (page != null)
                _onScoresPageLoadedEnd(null);
            
            iZh = 0;

            int _leadIndex;
            int _leadScopeI;
            int _customInt = -1;
            Int64 _leadNumScores;
            bool vwrPresent;

            Int64 _vwrRank = 0;
            Int64 _vwrScore = 0;
            string _vwrTag_encoded = String.Empty;

            // Header fields in order are leaderboard index, scope, customInt, total score count
            // and a viewer-present flag. When that flag is 1, indices 5 to 7 hold the viewer's
            // rank, score and encoded tag.
            try
            {
                string[] pageParams = split(_str);
                _leadIndex = Convert.ToInt32(pageParams[0]);
                _leadScopeI = Convert.ToInt32(pageParams[1]);
                _customInt = Convert.ToInt32(pageParams[2]);
                _leadNumScores = Convert.ToInt64(pageParams[3]);
                vwrPresent = Convert.ToInt32(pageParams[4]) == 1;

                if (vwrPresent)
                {
                    _vwrRank = Convert.ToInt64(pageParams[5]);
                    _vwrScore = Convert.ToInt64(pageParams[6]);
                    
                    // decodeTag goes through the static base instance. If no leaderboard service
                    // was ever constructed, get() is null and the resulting exception lands in the
                    // catch below.
                    _vwrTag_encoded = _GpLeaderboardsServiceBase.get().decodeTag( pageParams[7], _vwrScore );
                }
            }
            catch(Exception)
            {
                // A malformed header abandons the page. page stays null, so the following score
                // rows are ignored until the next begin call.
                return;
            }
            // The viewer entry's owner is the current auth viewer and its timestamp is 0. It is
            // kept only as the page's viewer score, not as a row.
            page = new _GpLeadScoresPage( _leadIndex, _customInt, (GameplusLeaderboardScope)_leadScopeI, _leadNumScores,
            							  vwrPresent ? new _GpLeadUsrScore(Gameplus.getAuth().getViewer(), _vwrScore, _vwrRank, _vwrTag_encoded, 0) : null );
        }
        public void _onScoreLoaded(string _str)
        {
            // Rows that arrive without an open page are dropped.
            if (page == null)
                return;
            
            Int64 _rank = 0;
            Int64 _score = 0;
            Int64 _timestampMillis = 0;
            string _uid, _dName, _nick, _photoUri_str, _tag;
            try
            {
                string[] score = split(_str);
                // Row fields are uid, display name, photo URI, nick, rank, score, timestamp in
                // milliseconds and encoded tag. The nick at index 3 is passed last to _GpPlayer.
                _uid        = score[0];
                _dName      = score[1];
                _photoUri_str = score[2];
                _nick       = score[3];
                _rank       = Convert.ToInt64(score[4]);
                _score      = Convert.ToInt64(score[5]);
                _timestampMillis= Convert.ToInt64(score[6]);
                _tag        = _GpLeaderboardsServiceBase.get().decodeTag(score[7], _score);
            }
            catch(Exception)
            {
                // A malformed row is skipped while the rest of the page continues.
                return;
            }
            // iZh++ is a post-increment, so the first row gets lead0 and the second lead1.
            page.addScore( new _GpLeadUsrScore( new _GpPlayer(_uid, _dName, ("lead"+iZh++), _photoUri_str, _nick), _score, _rank,
                                                _tag,
                                                _timestampMillis ) );
        }
        public void _onScoresPageLoadedEnd(string _not_used = null)
        {
            // page is cleared before the callback. A begin call made from inside
            // onScoresPageLoaded then starts fresh, and a repeated end call does nothing.
            _GpLeadScoresPage _page = page;
            page = null;
            if (_page != null)
                onScoresPageLoaded( _page );
        }
    }

	/// <summary>
	/// Each construction overwrites the static instance, and both leaderboard services derive from
	/// this class. get() therefore returns whichever leaderboard service was built last, and the
	/// client's decode calls depend on it.
	/// </summary>
	public class _GpLeaderboardsServiceBase
	{
		public string encodeTag(string tag, long score)
		{
			return sconv.toString(tag);
		}
		public string decodeTag(string tag, long score)
		{
			return sconv.fromString(tag,string.Empty);
		}
        // internal
        Framework.codecs.IStringConverter sconv
        {
            // A new converter is created on every access, so no converter state carries over
            // between encode and decode calls.
            get { return new Framework.codecs.MyStringConverter( new Framework.codecs.MyBass64(), null ); }
        }
        
        //--pattern-----------------------------
        private static _GpLeaderboardsServiceBase _inst;
        public _GpLeaderboardsServiceBase() { _inst = this; }
        public static _GpLeaderboardsServiceBase get() { return _inst; }
        //--
	}
}
