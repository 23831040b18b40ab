/*
 * Builds a GameSparks LogEventRequest with the event key CLAN_WARS_HEARTBEAT and wraps its answer
 * as a LogEventResponse. Each setter adds ownerTeamId or force and returns the same request, so
 * calls can be chained.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_HEARTBEAT : GSTypedRequest<LogEventRequest_CLAN_WARS_HEARTBEAT, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_HEARTBEAT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_HEARTBEAT");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_CLAN_WARS_HEARTBEAT Set_ownerTeamId( string value )
		{
			request.AddString("ownerTeamId", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_HEARTBEAT Set_force( long value )
		{
			request.AddNumber("force", value);
			return this;
		}
	}
}
