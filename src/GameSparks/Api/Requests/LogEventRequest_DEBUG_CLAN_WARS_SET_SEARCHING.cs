/*
 * Builds a LogEventRequest keyed DEBUG_CLAN_WARS_SET_SEARCHING with no fields beyond the event
 * key, and wraps the reply in a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING : GSTypedRequest<LogEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING, LogEventResponse>
	{
		public LogEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING() : base("LogEventRequest")
		{
			// The key is set in the constructor, so it is present on every instance.
			request.AddString("eventKey", "DEBUG_CLAN_WARS_SET_SEARCHING");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		

	}
}
