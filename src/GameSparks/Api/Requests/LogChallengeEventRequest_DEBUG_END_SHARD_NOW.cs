/*
 * Builds a LogChallengeEventRequest keyed DEBUG_END_SHARD_NOW, with the challenge instance id as
 * its only settable field.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_DEBUG_END_SHARD_NOW : GSTypedRequest<LogChallengeEventRequest_DEBUG_END_SHARD_NOW, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_DEBUG_END_SHARD_NOW() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "DEBUG_END_SHARD_NOW");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response object is handed to LogChallengeEventResponse without a cast.
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_DEBUG_END_SHARD_NOW SetChallengeInstanceId( string challengeInstanceId )
		{
			// Returns this so the call can be chained.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
