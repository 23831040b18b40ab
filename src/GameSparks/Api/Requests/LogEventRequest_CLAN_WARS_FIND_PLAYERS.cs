/*
 * Builds a GameSparks LogEventRequest with the event key CLAN_WARS_FIND_PLAYERS and wraps its
 * answer as a LogEventResponse. Each setter adds one attribute (teamId, playerPower or
 * maxPowerDelta) and returns the same request, so calls can be chained before sending.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_FIND_PLAYERS : GSTypedRequest<LogEventRequest_CLAN_WARS_FIND_PLAYERS, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_FIND_PLAYERS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_FIND_PLAYERS");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_CLAN_WARS_FIND_PLAYERS Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_FIND_PLAYERS Set_playerPower( long value )
		{
			request.AddNumber("playerPower", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_FIND_PLAYERS Set_maxPowerDelta( long value )
		{
			request.AddNumber("maxPowerDelta", value);
			return this;
		}
	}
}
