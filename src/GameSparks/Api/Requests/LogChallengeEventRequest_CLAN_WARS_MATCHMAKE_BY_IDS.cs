/*
 * Builds a LogChallengeEventRequest whose eventKey is fixed to CLAN_WARS_MATCHMAKE_BY_IDS. Chained
 * setters attach a challenge instance id, two team ids and a tier to the request payload, and the
 * reply is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS : GSTypedRequest<LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS() : base("LogChallengeEventRequest")
		{
			// The event key is written once here, so every instance carries it before any setter
			// runs.
			request.AddString("eventKey", "CLAN_WARS_MATCHMAKE_BY_IDS");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The as cast passes null to the response constructor, rather than throwing, when the
			// payload object is not a GSData.
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS Set_teamId1( string value )
		{
			request.AddString("teamId1", value);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS Set_teamId2( string value )
		{
			request.AddString("teamId2", value);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_MATCHMAKE_BY_IDS Set_tier( long value )
		{
			request.AddNumber("tier", value);
			return this;
		}
	}
}
