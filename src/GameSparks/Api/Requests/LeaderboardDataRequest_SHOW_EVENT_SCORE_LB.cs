using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Typed paged request for SHOW_EVENT_SCORE_LB. Each setter returns this so options chain
	/// before sending.
	/// </summary>
	public class LeaderboardDataRequest_SHOW_EVENT_SCORE_LB : GSTypedRequest<LeaderboardDataRequest_SHOW_EVENT_SCORE_LB, LeaderboardDataResponse_SHOW_EVENT_SCORE_LB>
	{
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB() : base("LeaderboardDataRequest")
		{
			// Fixing the short code here ties every instance to this board. The typed response
			// depends on that for its SCORE1 and SCORE2 fields.
			request.AddString("leaderboardShortCode", "SHOW_EVENT_SCORE_LB");
		}
		
		/// <summary>
		/// Overridden so callers receive this board's typed response rather than the base one.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LeaderboardDataResponse_SHOW_EVENT_SCORE_LB(response);
		}
		
        /// <summary>
        /// The challenge whose leaderboard is being requested - (optional)
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
        
        /// <summary>
        /// Number of items to return in the page
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
        
        /// <summary>
        /// A list of friend ids to use instead of the player's actual friends list
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
        
        /// <summary>
        /// Whether the first entry (top ranked entry by default) should be included
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetIncludeFirst(long includeFirst)
		{
			// Passed as a number, while SetSocial passes a boolean.
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
        
        /// <summary>
        /// Whether the last entry (bottom ranked entry by default) should be included
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
        
        /// <summary>
        /// The rank from which the page will start from
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetOffset(long offset)
		{
			// Offset exists only on the paged request. The around-me request centres its page on
			// the current player.
			request.AddNumber("offset", offset);
			return this;
		}
        
        /// <summary>
        /// Whether to consider only social players in the query
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
        
        /// <summary>
        /// A list of teamIds used to filter the leaderboard
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
        
        /// <summary>
        /// A list of teamTypes used to filter the leaderboard
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		

	}

	/// <summary>
	/// Around-me request for the same board. No offset or challenge instance can be set on it.
	/// </summary>
	public class AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB : GSTypedRequest<AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB, AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB>
	{
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB() : base("AroundMeLeaderboardRequest")
		{
			request.AddString("leaderboardShortCode", "SHOW_EVENT_SCORE_LB");
		}
		
		/// <summary>
		/// Builds the around-me typed response, not the paged one.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB(response);
		}
		
        /// <summary>
        /// Number of items to return in the page
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
        
        /// <summary>
        /// A list of friend ids to use instead the player's social friends
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
        
        /// <summary>
        /// Whether the first entry (top ranked entry by default) should be included
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
        
        /// <summary>
        /// Whether the last entry (bottom ranked entry by default) should be included
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
        
        /// <summary>
        /// Whether to consider only social players in the query
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
        
        /// <summary>
        /// A list of teamIds used to filter the leaderboard
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
        
        /// <summary>
        /// A list of teamTypes used to filter the leaderboard
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		

	}
}
