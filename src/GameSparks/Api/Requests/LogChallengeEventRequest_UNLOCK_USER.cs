/*
 * Builds a challenge event request whose event key is fixed to UNLOCK_USER at construction.
 * Callers chain the setters to add the challenge instance and the player id before sending, and
 * the typed base turns the reply into a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_UNLOCK_USER : GSTypedRequest<LogChallengeEventRequest_UNLOCK_USER, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UNLOCK_USER() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UNLOCK_USER");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response as GSData);
		}
		
		public LogChallengeEventRequest_UNLOCK_USER SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// Returns the same request so this call can be chained with SetChallengeInstanceId.
		/// </summary>
		public LogChallengeEventRequest_UNLOCK_USER Set_playerIdUnlock( string value )
		{
			request.AddString("playerIdUnlock", value);
			return this;
		}
	}
}
