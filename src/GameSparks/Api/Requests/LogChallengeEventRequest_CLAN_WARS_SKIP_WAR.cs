/*
 * Builds a LogChallengeEventRequest keyed CLAN_WARS_SKIP_WAR that carries a challenge instance id
 * and a team id. Both setters return this, so they can be chained before the request is used.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLAN_WARS_SKIP_WAR : GSTypedRequest<LogChallengeEventRequest_CLAN_WARS_SKIP_WAR, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLAN_WARS_SKIP_WAR() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_SKIP_WAR");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response object is passed on uncast, unlike sibling classes that use an as
			// GSData cast.
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SKIP_WAR SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_SKIP_WAR Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
	}
}
