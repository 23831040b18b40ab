/*
 * Builds a LogChallengeEventRequest tagged NORMALIZE_CONSUMED. Besides the fixed event key it
 * carries only a challenge instance id, and it wraps the reply as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_NORMALIZE_CONSUMED : GSTypedRequest<LogChallengeEventRequest_NORMALIZE_CONSUMED, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_NORMALIZE_CONSUMED() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "NORMALIZE_CONSUMED");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// This is the only setter here, so a sent request holds just eventKey and, if this is
		/// called, challengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_NORMALIZE_CONSUMED SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
