/*
 * Builds requests for the START_CHALLENGE event, either plain or within a challenge instance, with
 * a single challengeId field. The constructor fixes the eventKey, the setters add fields and
 * return the same object, and BuildResponse wraps the reply.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_START_CHALLENGE : GSTypedRequest<LogEventRequest_START_CHALLENGE, LogEventResponse>
	{
		public LogEventRequest_START_CHALLENGE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "START_CHALLENGE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_START_CHALLENGE Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_START_CHALLENGE : GSTypedRequest<LogChallengeEventRequest_START_CHALLENGE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_START_CHALLENGE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "START_CHALLENGE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		/// <summary>
		/// Writes "challengeInstanceId". Set_challengeId below writes "challengeId", a different
		/// key, so a request can carry both.
		/// </summary>
		public LogChallengeEventRequest_START_CHALLENGE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_START_CHALLENGE Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
	}
}
