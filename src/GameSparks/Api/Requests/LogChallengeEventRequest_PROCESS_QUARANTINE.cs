using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of PROCESS_QUARANTINE, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_PROCESS_QUARANTINE : GSTypedRequest<LogChallengeEventRequest_PROCESS_QUARANTINE,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_PROCESS_QUARANTINE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "PROCESS_QUARANTINE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_PROCESS_QUARANTINE SetChallengeInstanceId(string challengeInstanceId)
		{
			// The challenge instance is sent as its own attribute, alongside the three short codes
			// that follow.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_PROCESS_QUARANTINE Set_shortCode( string value )
		{
			request.AddString("shortCode", value);
			return this;
		}
		public LogChallengeEventRequest_PROCESS_QUARANTINE Set_shortCode2( string value )
		{
			request.AddString("shortCode2", value);
			return this;
		}
		public LogChallengeEventRequest_PROCESS_QUARANTINE Set_shortCode3( string value )
		{
			request.AddString("shortCode3", value);
			return this;
		}
		
	}
}   
