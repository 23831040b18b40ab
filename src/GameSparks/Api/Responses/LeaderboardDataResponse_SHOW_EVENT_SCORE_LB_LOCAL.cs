/*
 * Offers the same typed views as the around-me variant, but over a plain leaderboard data
 * response. The "data", "first" and "last" object lists are each exposed as entries of type
 * _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL.
 */
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Responses
{
	public class LeaderboardDataResponse_SHOW_EVENT_SCORE_LB_LOCAL : LeaderboardDataResponse
	{
		public LeaderboardDataResponse_SHOW_EVENT_SCORE_LB_LOCAL (GSData data) : base(data){}
		
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL> Data_SHOW_EVENT_SCORE_LB_LOCAL{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL(data); }); }
		}
		
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL> First_SHOW_EVENT_SCORE_LB_LOCAL{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL(data); }); }
		}
		
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL> Last_SHOW_EVENT_SCORE_LB_LOCAL{
			// Like the other getters, this one creates a fresh wrapper on every access. Only the
			// key passed to GetObjectList differs, here "last".
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL(data); }); }
		}
		
	}
}
