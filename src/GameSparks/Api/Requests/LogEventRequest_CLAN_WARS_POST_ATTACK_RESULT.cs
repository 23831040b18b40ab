/*
 * Builds a LogEventRequest keyed CLAN_WARS_POST_ATTACK_RESULT that carries an arena index, points,
 * a team id and three rewards. It has the same fields as the challenge-event variant, but no
 * challenge instance id, and its reply is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT : GSTypedRequest<LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_POST_ATTACK_RESULT");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The response object is passed on uncast.
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_arenaIndex( long value )
		{
			request.AddNumber("arenaIndex", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_points( long value )
		{
			request.AddNumber("points", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}

		/// <summary>
		/// Each reward is its own number key, so setting reward2 alone leaves reward1 and reward3
		/// out of what this class adds.
		/// </summary>
		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_reward1( long value )
		{
			request.AddNumber("reward1", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_reward2( long value )
		{
			request.AddNumber("reward2", value);
			return this;
		}

		public LogEventRequest_CLAN_WARS_POST_ATTACK_RESULT Set_reward3( long value )
		{
			request.AddNumber("reward3", value);
			return this;
		}
	}
}
