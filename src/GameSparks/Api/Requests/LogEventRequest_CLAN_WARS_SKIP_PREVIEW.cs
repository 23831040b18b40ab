/*
 * Builds a LogEventRequest keyed CLAN_WARS_SKIP_PREVIEW whose only extra field is a team id, and
 * wraps the reply in a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_SKIP_PREVIEW : GSTypedRequest<LogEventRequest_CLAN_WARS_SKIP_PREVIEW, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_SKIP_PREVIEW() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_SKIP_PREVIEW");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Returns this so the setter can be chained after construction.
		/// </summary>
		public LogEventRequest_CLAN_WARS_SKIP_PREVIEW Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
	}
}
