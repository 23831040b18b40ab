using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for RETRIEVE_MATCH_RESULTS, with one numeric attribute.
	/// </summary>
	public class LogEventRequest_RETRIEVE_MATCH_RESULTS : GSTypedRequest<LogEventRequest_RETRIEVE_MATCH_RESULTS,LogEventResponse>
	{
		public LogEventRequest_RETRIEVE_MATCH_RESULTS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "RETRIEVE_MATCH_RESULTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_RETRIEVE_MATCH_RESULTS Set_deleteResults( long value )
		{
			// deleteResults is sent as a number rather than a boolean; its meaning is decided by
			// the backend event.
			request.AddNumber("deleteResults", value);
			return this;
		}
		
	}
}   
