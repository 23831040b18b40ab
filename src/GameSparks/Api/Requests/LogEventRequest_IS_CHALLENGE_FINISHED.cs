/*
 * Builds a plain LogEventRequest tagged IS_CHALLENGE_FINISHED, which takes a LogEventResponse as
 * its reply. Unlike the challenge variant, it sends only challengeID and no challenge instance.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_IS_CHALLENGE_FINISHED : GSTypedRequest<LogEventRequest_IS_CHALLENGE_FINISHED, LogEventResponse>
	{
		public LogEventRequest_IS_CHALLENGE_FINISHED() : base("LogEventRequest")
		{
			request.AddString("eventKey", "IS_CHALLENGE_FINISHED");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_IS_CHALLENGE_FINISHED Set_challengeID( string value )
		{
			request.AddString("challengeID", value);
			return this;
		}
	}
}
