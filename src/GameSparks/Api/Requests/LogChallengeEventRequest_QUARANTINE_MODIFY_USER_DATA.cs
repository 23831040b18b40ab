/*
 * Builds a LogChallengeEventRequest that carries the QUARANTINE_MODIFY_USER_DATA event key, a
 * challenge instance, a target player and two numeric attributes. Each setter writes one attribute
 * into the shared request object and returns the same instance, so calls can be chained before
 * sending. BuildResponse wraps the server's reply as a LogChallengeEventResponse.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of QUARANTINE_MODIFY_USER_DATA, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA : GSTypedRequest<LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "QUARANTINE_MODIFY_USER_DATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// targetPlayerId names the player being changed, as a separate attribute from the
		/// challenge instance.
		/// </summary>
		public LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		public LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA Set_gems( long value )
		{
			// gems and fame are sent through AddNumber as long values, unlike the string
			// attributes above.
			request.AddNumber("gems", value);
			return this;
		}
		public LogChallengeEventRequest_QUARANTINE_MODIFY_USER_DATA Set_fame( long value )
		{
			request.AddNumber("fame", value);
			return this;
		}
		
	}
}   
