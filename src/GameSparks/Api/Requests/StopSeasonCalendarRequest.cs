/*
 * Builds requests for the STOP_SEASON_CALENDAR event, which has no fields of its own. The plain
 * variant sends only the eventKey set in its constructor. The challenge variant can also add
 * challengeInstanceId. In both, BuildResponse wraps the reply in the typed response.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_STOP_SEASON_CALENDAR : GSTypedRequest<LogEventRequest_STOP_SEASON_CALENDAR, LogEventResponse>
	{
		public LogEventRequest_STOP_SEASON_CALENDAR() : base("LogEventRequest")
		{
			request.AddString("eventKey", "STOP_SEASON_CALENDAR");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
	
	public class LogChallengeEventRequest_STOP_SEASON_CALENDAR : GSTypedRequest<LogChallengeEventRequest_STOP_SEASON_CALENDAR, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_STOP_SEASON_CALENDAR() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "STOP_SEASON_CALENDAR");
		}

		/// <summary>
		/// Casts the raw reply to GSData before wrapping it. This cast throws if the reply has
		/// another runtime type.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_STOP_SEASON_CALENDAR SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
