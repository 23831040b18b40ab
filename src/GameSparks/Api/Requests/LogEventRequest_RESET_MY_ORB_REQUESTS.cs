using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for RESET_MY_ORB_REQUESTS; it takes no attributes beyond the event key.
	/// </summary>
	public class LogEventRequest_RESET_MY_ORB_REQUESTS : GSTypedRequest<LogEventRequest_RESET_MY_ORB_REQUESTS,LogEventResponse>
	{
		public LogEventRequest_RESET_MY_ORB_REQUESTS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "RESET_MY_ORB_REQUESTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
	}
}   
