/*
 * Builds a GameSparks LogEventRequest with the event key GET_CHALLENGE_DATA and wraps its answer
 * as a LogEventResponse. Set_challengeId adds the challenge id and returns the same request for
 * chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_GET_CHALLENGE_DATA : GSTypedRequest<LogEventRequest_GET_CHALLENGE_DATA, LogEventResponse>
	{
		public LogEventRequest_GET_CHALLENGE_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_CHALLENGE_DATA");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_GET_CHALLENGE_DATA Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
	}
}
