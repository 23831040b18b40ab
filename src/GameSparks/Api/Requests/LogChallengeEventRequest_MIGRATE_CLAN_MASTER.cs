/*
 * Builds a LogChallengeEventRequest tagged MIGRATE_CLAN_MASTER. Chained setters add the challenge
 * instance, the team and target player as strings, plus a leaveClanOnSuccess number, before the
 * request is sent. The reply is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_MIGRATE_CLAN_MASTER : GSTypedRequest<LogChallengeEventRequest_MIGRATE_CLAN_MASTER, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_MIGRATE_CLAN_MASTER() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "MIGRATE_CLAN_MASTER");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_MIGRATE_CLAN_MASTER SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_MIGRATE_CLAN_MASTER Set_teamID( string value )
		{
			request.AddString("teamID", value);
			return this;
		}
		public LogChallengeEventRequest_MIGRATE_CLAN_MASTER Set_targetPlayerID( string value )
		{
			request.AddString("targetPlayerID", value);
			return this;
		}
		/// <summary>
		/// This is the only numeric field in this class: it goes through AddNumber, and the long is
		/// passed on unchanged by this method.
		/// </summary>
		public LogChallengeEventRequest_MIGRATE_CLAN_MASTER Set_leaveClanOnSuccess( long value )
		{
			request.AddNumber("leaveClanOnSuccess", value);
			return this;
		}
	}
}
