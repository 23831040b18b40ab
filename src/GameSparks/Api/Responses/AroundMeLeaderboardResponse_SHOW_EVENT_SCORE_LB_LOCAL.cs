/*
 * Gives typed access to the "data", "first" and "last" object lists of an around-me leaderboard
 * response, each item wrapped as a _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL. The constructor
 * passes the raw GSData straight to the base class, and every getter reads the inherited response.
 */
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Responses
{
	public class AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB_LOCAL : AroundMeLeaderboardResponse
	{
		public AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB_LOCAL (GSData data) : base(data){}
		
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL> Data_SHOW_EVENT_SCORE_LB_LOCAL{
			// Each read builds a new GSEnumerable over the "data" list, and its lambda wraps each
			// GSData item in an entry object. Nothing is cached between reads.
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL(data); }); }
		}
		
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL> First_SHOW_EVENT_SCORE_LB_LOCAL{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL(data); }); }
		}
		
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL> Last_SHOW_EVENT_SCORE_LB_LOCAL{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL(data); }); }
		}
		
	}
}
