/*
 * Builds typed request objects for fixed leaderboard events and one fixed leaderboard on top of
 * GSTypedRequest. Each constructor gives the base class a request type name and writes the fixed
 * event key or leaderboard short code into the shared request payload, so that value is in place
 * before any setter runs. Setters each write one named field into that same payload and return the
 * instance, so calls can be chained in any order. BuildResponse wraps the raw reply in the
 * response class named as the second generic argument.
 */
using System.Collections.Generic;
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	using GameSparks.Api.Responses;
	
	/// <summary>
	/// Sends the FAME_LB event as a LogEventRequest with two numeric fields and reads the reply as
	/// a plain LogEventResponse.
	/// </summary>
	public class LogEventRequest_FAME_LB : GSTypedRequest<LogEventRequest_FAME_LB, LogEventResponse>
	{
		public LogEventRequest_FAME_LB() : base("LogEventRequest")
		{
			// Added in the constructor so every instance carries the event key even when no setter
			// is called.
			request.AddString("eventKey", "FAME_LB");
		}
		
		/// <summary>
		/// Wraps the raw reply in LogEventResponse, the type given as the second generic argument,
		/// so callers receive that type.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

        /// <summary>
        /// Returns this, so new LogEventRequest_FAME_LB().Set_SCORE1(10).Set_SCORE2(3) builds one
        /// payload holding SCORE1 = 10 and SCORE2 = 3; the key text is not checked here and must
        /// match the field name the event expects.
        /// </summary>
        public LogEventRequest_FAME_LB Set_SCORE1(long value)
        {
            request.AddNumber("SCORE1", value);
            return this;
        }
        public LogEventRequest_FAME_LB Set_SCORE2(long value)
        {
            request.AddNumber("SCORE2", value);
            return this;
        }
    }
	

	/// <summary>
	/// Uses the same event key as LogEventRequest_FAME_LB but goes out as a
	/// LogChallengeEventRequest and can also carry a challengeInstanceId field.
	/// </summary>
	public class LogChallengeEventRequest_FAME_LB : GSTypedRequest<LogChallengeEventRequest_FAME_LB, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_FAME_LB() : base("LogChallengeEventRequest")
		{ 
			request.AddString("eventKey", "FAME_LB");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}

		/// <summary>
		/// The constructor does not set challengeInstanceId, so a request built without this call
		/// carries no such field.
		/// </summary>
		public LogChallengeEventRequest_FAME_LB SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

        public LogChallengeEventRequest_FAME_LB Set_SCORE1(long value)
        {
            request.AddNumber("SCORE1", value);
            return this;
        }
        public LogChallengeEventRequest_FAME_LB Set_SCORE2(long value)
        {
            request.AddNumber("SCORE2", value);
            return this;
        }
    }
	

	/// <summary>
	/// Differs from the FAME_LB pair only in its event key and its extra COUNTRY field.
	/// </summary>
	public class LogEventRequest_FAME_LB_LOCAL : GSTypedRequest<LogEventRequest_FAME_LB_LOCAL, LogEventResponse>
	{
		public LogEventRequest_FAME_LB_LOCAL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "FAME_LB_LOCAL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

        public LogEventRequest_FAME_LB_LOCAL Set_SCORE1(long value)
        {
            request.AddNumber("SCORE1", value);
            return this;
        }
        public LogEventRequest_FAME_LB_LOCAL Set_SCORE2(long value)
        {
            request.AddNumber("SCORE2", value);
            return this;
        }
        /// <summary>
        /// COUNTRY is written with AddString, while the two scores are written with AddNumber.
        /// </summary>
        public LogEventRequest_FAME_LB_LOCAL Set_COUNTRY(string value)
        {
            request.AddString("COUNTRY", value);
            return this;
        }
    }
	

	/// <summary>
	/// The challenge form of FAME_LB_LOCAL, with the same three fields plus challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_FAME_LB_LOCAL : GSTypedRequest<LogChallengeEventRequest_FAME_LB_LOCAL, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_FAME_LB_LOCAL() : base("LogChallengeEventRequest")
		{ 
			request.AddString("eventKey", "FAME_LB_LOCAL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}

		public LogChallengeEventRequest_FAME_LB_LOCAL SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

        public LogChallengeEventRequest_FAME_LB_LOCAL Set_SCORE1(long value)
        {
            request.AddNumber("SCORE1", value);
            return this;
        }
        public LogChallengeEventRequest_FAME_LB_LOCAL Set_SCORE2(long value)
        {
            request.AddNumber("SCORE2", value);
            return this;
        }
        public LogChallengeEventRequest_FAME_LB_LOCAL Set_COUNTRY(string value)
        {
            request.AddString("COUNTRY", value);
            return this;
        }
    }
	
	/// <summary>
	/// Reads entries from the TEST_LEADERBOARD board; its typed response exposes the SCORE value of
	/// each entry.
	/// </summary>
	public class LeaderboardDataRequest_TEST_LEADERBOARD : GSTypedRequest<LeaderboardDataRequest_TEST_LEADERBOARD, LeaderboardDataResponse_TEST_LEADERBOARD>
	{
		public LeaderboardDataRequest_TEST_LEADERBOARD() : base("LeaderboardDataRequest")
		{ 
			// Leaderboard requests identify their target by leaderboardShortCode, whereas the
			// event requests above use eventKey.
			request.AddString("leaderboardShortCode", "TEST_LEADERBOARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LeaderboardDataResponse_TEST_LEADERBOARD(response);
		}
	
		public LeaderboardDataRequest_TEST_LEADERBOARD SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// Numeric paging fields such as entryCount, includeFirst, includeLast and offset all go
		/// through AddNumber as long values.
		/// </summary>
		public LeaderboardDataRequest_TEST_LEADERBOARD SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}

		/// <summary>
		/// List setters pass the caller's list straight to AddStringList under the given key.
		/// </summary>
		public LeaderboardDataRequest_TEST_LEADERBOARD SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}

		public LeaderboardDataRequest_TEST_LEADERBOARD SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}

		public LeaderboardDataRequest_TEST_LEADERBOARD SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}

		/// <summary>
		/// Only this request offers offset and challengeInstanceId; the around-me request below has
		/// neither setter.
		/// </summary>
		public LeaderboardDataRequest_TEST_LEADERBOARD SetOffset(long offset)
		{
			request.AddNumber("offset", offset);
			return this;
		}

		/// <summary>
		/// The flag is written as a boolean field rather than a number.
		/// </summary>
		public LeaderboardDataRequest_TEST_LEADERBOARD SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}

		public LeaderboardDataRequest_TEST_LEADERBOARD SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}

		public LeaderboardDataRequest_TEST_LEADERBOARD SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
	}
	
	/// <summary>
	/// Has the same setters as the data request except offset and challengeInstanceId, and returns
	/// the around-me typed response.
	/// </summary>
	public class AroundMeLeaderboardRequest_TEST_LEADERBOARD : GSTypedRequest<AroundMeLeaderboardRequest_TEST_LEADERBOARD, AroundMeLeaderboardResponse_TEST_LEADERBOARD>
	{
		public AroundMeLeaderboardRequest_TEST_LEADERBOARD() : base("AroundMeLeaderboardRequest")
		{ 
			// Targets the same board code as LeaderboardDataRequest_TEST_LEADERBOARD, so both
			// requests read the same leaderboard.
			request.AddString("leaderboardShortCode", "TEST_LEADERBOARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new AroundMeLeaderboardResponse_TEST_LEADERBOARD(response);
		}
	
		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetEntryCount(long entryCount)
		{
			request.AddNumber("entryCount", entryCount);
			return this;
		}

		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetFriendIds(List<string> friendIds)
		{
			request.AddStringList("friendIds", friendIds);
			return this;
		}

		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetIncludeFirst(long includeFirst)
		{
			request.AddNumber("includeFirst", includeFirst);
			return this;
		}

		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetIncludeLast(long includeLast)
		{
			request.AddNumber("includeLast", includeLast);
			return this;
		}

		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetSocial(bool social)
		{
			request.AddBoolean("social", social);
			return this;
		}

		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetTeamIds(List<string> teamIds)
		{
			request.AddStringList("teamIds", teamIds);
			return this;
		}

		public AroundMeLeaderboardRequest_TEST_LEADERBOARD SetTeamTypes(List<string> teamTypes)
		{
			request.AddStringList("teamTypes", teamTypes);
			return this;
		}
	}
	

}
