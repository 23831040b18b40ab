using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of REGISTER_USER_DEVICE, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_REGISTER_USER_DEVICE : GSTypedRequest<LogChallengeEventRequest_REGISTER_USER_DEVICE,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REGISTER_USER_DEVICE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "REGISTER_USER_DEVICE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_REGISTER_USER_DEVICE SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_REGISTER_USER_DEVICE Set_deviceId( string value )
		{
			// deviceId uses the same key as in the plain form.
			request.AddString("deviceId", value);
			return this;
		}
		
	}
}   
