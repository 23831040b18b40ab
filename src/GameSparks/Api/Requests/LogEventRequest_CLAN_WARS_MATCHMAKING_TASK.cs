/*
 * Builds a LogEventRequest with eventKey fixed to CLAN_WARS_MATCHMAKING_TASK and no other fields,
 * and wraps the reply in a LogEventResponse. It has no challenge instance id setter.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_MATCHMAKING_TASK : GSTypedRequest<LogEventRequest_CLAN_WARS_MATCHMAKING_TASK, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_MATCHMAKING_TASK() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_MATCHMAKING_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		

	}
}
