/*
 * Builds a GameSparks LogEventRequest with the event key GET_LAST_LEADERBOARD and wraps its answer
 * as a LogEventResponse. Set_shortCode and Set_countryCode each add their string attribute and
 * return the same request for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_GET_LAST_LEADERBOARD : GSTypedRequest<LogEventRequest_GET_LAST_LEADERBOARD, LogEventResponse>
	{
		public LogEventRequest_GET_LAST_LEADERBOARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_LAST_LEADERBOARD");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_GET_LAST_LEADERBOARD Set_shortCode( string value )
		{
			request.AddString("shortCode", value);
			return this;
		}

		public LogEventRequest_GET_LAST_LEADERBOARD Set_countryCode( string value )
		{
			request.AddString("countryCode", value);
			return this;
		}
	}
}
