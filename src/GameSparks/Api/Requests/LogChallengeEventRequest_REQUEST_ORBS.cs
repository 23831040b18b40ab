using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of REQUEST_ORBS, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_REQUEST_ORBS : GSTypedRequest<LogChallengeEventRequest_REQUEST_ORBS,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REQUEST_ORBS() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "REQUEST_ORBS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_REQUEST_ORBS SetChallengeInstanceId(string challengeInstanceId)
		{
			// The challenge instance is sent beside the team, amount, message and cooldown
			// attributes that follow.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_REQUEST_ORBS Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		public LogChallengeEventRequest_REQUEST_ORBS Set_totalRequested( long value )
		{
			// Numeric attributes use the same keys as the plain form.
			request.AddNumber("totalRequested", value);
			return this;
		}
		public LogChallengeEventRequest_REQUEST_ORBS Set_customMessage( string value )
		{
			request.AddString("customMessage", value);
			return this;
		}
		public LogChallengeEventRequest_REQUEST_ORBS Set_cooldown( long value )
		{
			request.AddNumber("cooldown", value);
			return this;
		}
		
	}
}   
