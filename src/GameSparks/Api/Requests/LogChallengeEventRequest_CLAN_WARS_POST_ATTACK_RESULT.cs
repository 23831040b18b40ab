/*
 * Builds a LogChallengeEventRequest keyed CLAN_WARS_POST_ATTACK_RESULT. Chained setters attach the
 * challenge instance id, an arena index, points, a team id and three reward numbers to the
 * inherited request payload. Nothing in this class adds a key for a setter that is not called.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT : GSTypedRequest<LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_POST_ATTACK_RESULT");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The as cast passes null to the response constructor, rather than throwing, when the
			// payload object is not a GSData.
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_arenaIndex( long value )
		{
			request.AddNumber("arenaIndex", value);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_points( long value )
		{
			request.AddNumber("points", value);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}

		/// <summary>
		/// reward1 to reward3 are three separate number keys, each set by its own method.
		/// </summary>
		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_reward1( long value )
		{
			request.AddNumber("reward1", value);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_reward2( long value )
		{
			request.AddNumber("reward2", value);
			return this;
		}

		public LogChallengeEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_reward3( long value )
		{
			request.AddNumber("reward3", value);
			return this;
		}
	}
}
