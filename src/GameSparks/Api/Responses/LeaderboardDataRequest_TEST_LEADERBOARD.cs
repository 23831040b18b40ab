using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
namespace GameSparks.Api.Responses
{
	
	/// <summary>
	/// Typed view of an around-me reply for TEST_LEADERBOARD. It holds no state of its own and only
	/// wraps the base response's entry lists.
	/// </summary>
	public class AroundMeLeaderboardResponse_TEST_LEADERBOARD : AroundMeLeaderboardResponse
	{		
		public AroundMeLeaderboardResponse_TEST_LEADERBOARD (GSData data) : base(data){}
		public GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD> Data_TEST_LEADERBOARD{
			// Each read builds a new enumerable over the "data" list. Store the result rather than
			// reading the property inside a loop.
			get { return new GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_TEST_LEADERBOARD(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD> First_TEST_LEADERBOARD{
			// "first" holds the entries asked for with includeFirst, kept apart from the page in
			// "data".
			get { return new GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_TEST_LEADERBOARD(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD> Last_TEST_LEADERBOARD{
			// "last" mirrors "first" for the entries asked for with includeLast.
			get { return new GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_TEST_LEADERBOARD(data);}); }
		}
	}

}

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Typed paged request for the SHOW_EVENT_FAME_LB board. Every setter returns this, so options
	/// chain before the request is sent.
	/// </summary>
	public class LeaderboardDataRequest_SHOW_EVENT_FAME_LB : GSTypedRequest<LeaderboardDataRequest_SHOW_EVENT_FAME_LB, LeaderboardDataResponse_SHOW_EVENT_FAME_LB>
	{
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB() : base("LeaderboardDataRequest")
		{
			// The short code is fixed here, so every instance queries this board. The typed
			// response relies on that when it reads the board's score fields.
			request.AddString("leaderboardShortCode", "SHOW_EVENT_FAME_LB");
		}
		
		/// <summary>
		/// Overridden so the reply is wrapped in this board's typed response instead of the plain
		/// one.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LeaderboardDataResponse_SHOW_EVENT_FAME_LB(response);
		}
		
        /// <summary>
        /// The challenge whose leaderboard is being requested - (optional)
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
        
        /// <summary>
        /// Number of items to return in the page
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
        
        /// <summary>
        /// A list of friend ids to use instead of the player's actual friends list
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
        
        /// <summary>
        /// Whether the first entry (top ranked entry by default) should be included
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetIncludeFirst(long includeFirst)
		{
			// Sent as a number, while SetSocial sends a boolean.
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
        
        /// <summary>
        /// Whether the last entry (bottom ranked entry by default) should be included
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
        
        /// <summary>
        /// The rank from which the page will start from
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetOffset(long offset)
		{
			// Only the paged request takes an offset. The around-me request positions its page on
			// the current player.
			request.AddNumber("offset", offset);
			return this;
		}
        
        /// <summary>
        /// Whether to consider only social players in the query
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
        
        /// <summary>
        /// A list of teamIds used to filter the leaderboard
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
        
        /// <summary>
        /// A list of teamTypes used to filter the leaderboard
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_FAME_LB SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		

	}

	/// <summary>
	/// Around-me variant for the same board. Neither an offset nor a challenge instance can be set
	/// on it.
	/// </summary>
	public class AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB : GSTypedRequest<AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB, AroundMeLeaderboardResponse_SHOW_EVENT_FAME_LB>
	{
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB() : base("AroundMeLeaderboardRequest")
		{
			request.AddString("leaderboardShortCode", "SHOW_EVENT_FAME_LB");
		}
		
		/// <summary>
		/// Same wrapping as the paged request, but with the around-me response type.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new AroundMeLeaderboardResponse_SHOW_EVENT_FAME_LB(response);
		}
		
        /// <summary>
        /// Number of items to return in the page
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
        
        /// <summary>
        /// A list of friend ids to use instead the player's social friends
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
        
        /// <summary>
        /// Whether the first entry (top ranked entry by default) should be included
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
        
        /// <summary>
        /// Whether the last entry (bottom ranked entry by default) should be included
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
        
        /// <summary>
        /// Whether to consider only social players in the query
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
        
        /// <summary>
        /// A list of teamIds used to filter the leaderboard
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
        
        /// <summary>
        /// A list of teamTypes used to filter the leaderboard
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_FAME_LB SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		

	}
}
