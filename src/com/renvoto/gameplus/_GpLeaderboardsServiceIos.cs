/*
 * iOS leaderboard service that maps a zero-based leaderboard index to an ID from the client's iOS
 * ID list and passes that ID to native functions linked into the app. Submitting a score, showing
 * a board and loading viewer-centred scores each look up the ID first. When no ID is found, they
 * skip the native call. Loading top scores does nothing. The ID list is fetched from the client
 * again on every lookup.
 */
using System.Runtime.InteropServices;

using UnityEngine;
using Bill;

using com.renvoto.baselib.utils;


namespace com.renvoto.gameplus
{
	public class _GpLeaderboardsServiceIos : _GpLeaderboardsServiceBase, IGpService, IGpLeaderboards
	{
        [DllImport("__Internal")] private static extern void _showLeaderboard(string leadId);
        [DllImport("__Internal")] private static extern void _loadLeaderboard(string leadId, int scope);
        [DllImport("__Internal")] private static extern void _submitScore(string leadId, long score);


        public _GpLeaderboardsServiceIos(_GpLeaderboardsClient _client)
		{
			client = _client;
		}

		void IGpLeaderboards.submitScore(int ldrbrdIndex0based, long score, string tag)
        {
            string leadId = getLeadId(ldrbrdIndex0based);
            if (leadId != null)
                _submitScore(leadId, score);
        }


        void IGpLeaderboards.displayLeaderboard(int ldrbrdIndex0based)
        {
            string leadId = getLeadId(ldrbrdIndex0based);
            if (leadId != null)
                _showLeaderboard(leadId);
        }


        void IGpLeaderboards.loadVwrCenteredScoresPage(int ldrbrdIndex0based, GameplusLeaderboardScope ldrbrdScope, int pageSize)
        {
            string leadId = getLeadId(ldrbrdIndex0based);
            if (leadId != null)
                _loadLeaderboard(leadId, (int) ldrbrdScope);
        }
        

        void IGpLeaderboards.loadTopScoresPage(int ldrbrdIndex0based, GameplusLeaderboardScope scope, int pageSize, int customInt)
        {
        }


        private _GpLeaderboardsClient client;


		private string getLeadId(int index)
		{
            string[] leadIDs = client.getIosLeaderboardIDs();
            // Returns null when the list is null or too short: with three IDs, index 2 gives the
            // third ID and index 3 gives null.
            return (leadIDs != null && leadIDs.Length > index) ? leadIDs[index] : null;
        }


	}

}
