/*
 * Builds a LogChallengeEventRequest tagged KICK_FROM_CLAN. A challenge instance, a target player
 * and a team are added through chained setters that each store one string and return this. The
 * reply is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_KICK_FROM_CLAN : GSTypedRequest<LogChallengeEventRequest_KICK_FROM_CLAN, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_KICK_FROM_CLAN() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "KICK_FROM_CLAN");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_KICK_FROM_CLAN SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// The keys here end in a capital ID (targetPlayerID, teamID), unlike targetPlayerId and
		/// teamId in the join request classes.
		/// </summary>
		public LogChallengeEventRequest_KICK_FROM_CLAN Set_targetPlayerID( string value )
		{
			request.AddString("targetPlayerID", value);
			return this;
		}
		public LogChallengeEventRequest_KICK_FROM_CLAN Set_teamID( string value )
		{
			request.AddString("teamID", value);
			return this;
		}
	}
}
