/*
 * Builds a LogChallengeEventRequest keyed CLAN_WARS_MATCHMAKING_TASK whose only extra field is the
 * challenge instance id, and wraps the reply as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLAN_WARS_MATCHMAKING_TASK : GSTypedRequest<LogChallengeEventRequest_CLAN_WARS_MATCHMAKING_TASK, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKING_TASK() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_MATCHMAKING_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKING_TASK SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			// Returning this lets the setter sit in a call chain.
			return this;
		}
	}
}
