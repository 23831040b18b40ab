/*
 * Builds a LogChallengeEventRequest keyed DEBUG_REBUILD_CLAN_LEADERBOARD. Chained setters add a
 * challenge instance id and three numbers, minSeasonIndex, entryCount and offset, to the payload.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD : GSTypedRequest<LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "DEBUG_REBUILD_CLAN_LEADERBOARD");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// Values are sent as given, and no range check rejects negative numbers here.
		/// </summary>
		public LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD Set_minSeasonIndex( long value )
		{
			request.AddNumber("minSeasonIndex", value);
			return this;
		}

		/// <summary>
		/// entryCount and offset are independent longs. For example, entryCount 100 with offset 200
		/// simply sends both numbers, and any paging meaning is left to the receiver.
		/// </summary>
		public LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}

		public LogChallengeEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD Set_offset( long value )
		{
			request.AddNumber("offset", value);
			return this;
		}
	}
}
