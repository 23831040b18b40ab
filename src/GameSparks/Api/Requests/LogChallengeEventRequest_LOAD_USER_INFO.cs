/*
 * Builds a LogChallengeEventRequest tagged LOAD_USER_INFO. It carries a challenge instance and a
 * target player, and it returns replies as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_LOAD_USER_INFO : GSTypedRequest<LogChallengeEventRequest_LOAD_USER_INFO, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_LOAD_USER_INFO() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "LOAD_USER_INFO");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_LOAD_USER_INFO SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// The player key is written playerIdTarget, with its word order reversed from the
		/// targetPlayerId keys in other classes.
		/// </summary>
		public LogChallengeEventRequest_LOAD_USER_INFO Set_playerIdTarget( string value )
		{
			request.AddString("playerIdTarget", value);
			return this;
		}
	}
}
