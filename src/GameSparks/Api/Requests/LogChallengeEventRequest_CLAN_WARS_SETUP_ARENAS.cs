/*
 * Builds a LogChallengeEventRequest keyed CLAN_WARS_SETUP_ARENAS. Setters add a challenge instance
 * id, a team id, five numeric settings and a nested arenas object to the payload. Each setter
 * returns the same instance and writes its own distinct key, so they can be chained in any order.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS : GSTypedRequest<LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_SETUP_ARENAS");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The as cast hands null to the response when the payload is not a GSData, instead of
			// throwing.
			return new LogChallengeEventResponse(response as GSData);
		}

		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS Set_compatVersion( long value )
		{
			request.AddNumber("compatVersion", value);
			return this;
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS Set_tier( long value )
		{
			request.AddNumber("tier", value);
			return this;
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS Set_deadZone( long value )
		{
			request.AddNumber("deadZone", value);
			return this;
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS Set_maxScorePerArena( long value )
		{
			request.AddNumber("maxScorePerArena", value);
			return this;
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SETUP_ARENAS Set_arenas( GSData value )
		{
			// Unlike the other setters, this one nests a whole GSData under the arenas key rather
			// than a single string or number.
			request.AddObject("arenas", value);
			return this;
		}
	}
}
