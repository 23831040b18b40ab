/*
 * Builds a LogEventRequest keyed DEBUG_REBUILD_CLAN_LEADERBOARD. Chained setters add
 * minSeasonIndex, entryCount and offset as numbers, and the reply is wrapped in a
 * LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD : GSTypedRequest<LogEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD, LogEventResponse>
	{
		public LogEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "DEBUG_REBUILD_CLAN_LEADERBOARD");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		
		public LogEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD Set_minSeasonIndex( long value )
		{
			request.AddNumber("minSeasonIndex", value);
			return this;
		}

		/// <summary>
		/// entryCount and offset are sent independently as longs. For instance, entryCount 50 with
		/// offset 0 adds just those two numbers, and no range check applies.
		/// </summary>
		public LogEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}

		public LogEventRequest_DEBUG_REBUILD_CLAN_LEADERBOARD Set_offset( long value )
		{
			request.AddNumber("offset", value);
			return this;
		}
	}
}
