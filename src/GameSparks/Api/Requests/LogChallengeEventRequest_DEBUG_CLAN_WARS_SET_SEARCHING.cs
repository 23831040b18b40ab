/*
 * Builds a LogChallengeEventRequest keyed DEBUG_CLAN_WARS_SET_SEARCHING whose only extra field is
 * the challenge instance id. The reply object is wrapped uncast in a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING : GSTypedRequest<LogChallengeEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING() : base("LogChallengeEventRequest")
		{
			// The key is set in the constructor, so it is present even if SetChallengeInstanceId
			// is never called.
			request.AddString("eventKey", "DEBUG_CLAN_WARS_SET_SEARCHING");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_DEBUG_CLAN_WARS_SET_SEARCHING SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
