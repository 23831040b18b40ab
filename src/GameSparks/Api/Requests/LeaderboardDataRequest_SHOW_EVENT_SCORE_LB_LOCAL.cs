using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Paged request for the local board. The entry type for this board also reads COUNTRY, on top
	/// of the two scores.
	/// </summary>
	public class LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL : GSTypedRequest<LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL, LeaderboardDataResponse_SHOW_EVENT_SCORE_LB_LOCAL>
	{
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL() : base("LeaderboardDataRequest")
		{
			// The short code fixes the board for every instance. The typed response reads COUNTRY,
			// which the other boards' entry types do not.
			request.AddString("leaderboardShortCode", "SHOW_EVENT_SCORE_LB_LOCAL");
		}
		
		/// <summary>
		/// Overridden so the reply is wrapped in the local board's typed response.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LeaderboardDataResponse_SHOW_EVENT_SCORE_LB_LOCAL(response);
		}
		
        /// <summary>
        /// The challenge whose leaderboard is being requested - (optional)
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
        
        /// <summary>
        /// Number of items to return in the page
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
        
        /// <summary>
        /// A list of friend ids to use instead of the player's actual friends list
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
        
        /// <summary>
        /// Whether the first entry (top ranked entry by default) should be included
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetIncludeFirst(long includeFirst)
		{
			// Sent as a number, unlike SetSocial, which sends a boolean.
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
        
        /// <summary>
        /// Whether the last entry (bottom ranked entry by default) should be included
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
        
        /// <summary>
        /// The rank from which the page will start from
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetOffset(long offset)
		{
			// Only the paged request takes an offset. The around-me request places its page around
			// the current player.
			request.AddNumber("offset", offset);
			return this;
		}
        
        /// <summary>
        /// Whether to consider only social players in the query
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
        
        /// <summary>
        /// A list of teamIds used to filter the leaderboard
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
        
        /// <summary>
        /// A list of teamTypes used to filter the leaderboard
        /// </summary>
		public LeaderboardDataRequest_SHOW_EVENT_SCORE_LB_LOCAL SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		

	}

	/// <summary>
	/// Around-me request for the local board. It has no offset or challenge instance setter.
	/// </summary>
	public class AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL : GSTypedRequest<AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL, AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB_LOCAL>
	{
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL() : base("AroundMeLeaderboardRequest")
		{
			request.AddString("leaderboardShortCode", "SHOW_EVENT_SCORE_LB_LOCAL");
		}
		
		/// <summary>
		/// Builds the around-me typed response for the local board, not the paged one.
		/// </summary>
		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB_LOCAL(response);
		}
		
        /// <summary>
        /// Number of items to return in the page
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}
        
        /// <summary>
        /// A list of friend ids to use instead the player's social friends
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}
        
        /// <summary>
        /// Whether the first entry (top ranked entry by default) should be included
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}
        
        /// <summary>
        /// Whether the last entry (bottom ranked entry by default) should be included
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}
        
        /// <summary>
        /// Whether to consider only social players in the query
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}
        
        /// <summary>
        /// A list of teamIds used to filter the leaderboard
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}
        
        /// <summary>
        /// A list of teamTypes used to filter the leaderboard
        /// </summary>
		public AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB_LOCAL SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
		

	}
}
