using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for REGISTER_USER_DEVICE, sending a deviceId string.
	/// </summary>
	public class LogEventRequest_REGISTER_USER_DEVICE : GSTypedRequest<LogEventRequest_REGISTER_USER_DEVICE,LogEventResponse>
	{
		public LogEventRequest_REGISTER_USER_DEVICE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REGISTER_USER_DEVICE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_REGISTER_USER_DEVICE Set_deviceId( string value )
		{
			request.AddString("deviceId", value);
			return this;
		}
		
	}
}   
