/*
 * Builds a LogEventRequest keyed CLAN_WARS_SKIP_WAR whose only extra field is a team id. The reply
 * object is wrapped uncast in a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_SKIP_WAR : GSTypedRequest<LogEventRequest_CLAN_WARS_SKIP_WAR, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_SKIP_WAR() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_SKIP_WAR");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CLAN_WARS_SKIP_WAR Set_teamId( string value )
		{
			// Returns this for chaining.
			request.AddString("teamId", value);
			return this;
		}
	}
}
