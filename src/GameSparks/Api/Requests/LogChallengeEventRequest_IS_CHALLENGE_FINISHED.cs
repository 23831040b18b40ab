/*
 * Builds a LogChallengeEventRequest whose eventKey is fixed to IS_CHALLENGE_FINISHED and wraps the
 * server reply as a LogChallengeEventResponse. Callers chain the setters, each of which writes one
 * string into the inherited request object and returns this.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_IS_CHALLENGE_FINISHED : GSTypedRequest<LogChallengeEventRequest_IS_CHALLENGE_FINISHED, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_IS_CHALLENGE_FINISHED() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "IS_CHALLENGE_FINISHED");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_IS_CHALLENGE_FINISHED SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// Writes a challengeID key that is separate from the challengeInstanceId key, so one
		/// request can carry both values.
		/// </summary>
		public LogChallengeEventRequest_IS_CHALLENGE_FINISHED Set_challengeID( string value )
		{
			request.AddString("challengeID", value);
			return this;
		}
	}
}
