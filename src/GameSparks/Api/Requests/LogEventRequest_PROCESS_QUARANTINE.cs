using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for PROCESS_QUARANTINE, taking up to three short codes as string attributes.
	/// </summary>
	public class LogEventRequest_PROCESS_QUARANTINE : GSTypedRequest<LogEventRequest_PROCESS_QUARANTINE,LogEventResponse>
	{
		public LogEventRequest_PROCESS_QUARANTINE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "PROCESS_QUARANTINE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_PROCESS_QUARANTINE Set_shortCode( string value )
		{
			// Each short code goes under its own key; setting one does not fill the others.
			request.AddString("shortCode", value);
			return this;
		}
		public LogEventRequest_PROCESS_QUARANTINE Set_shortCode2( string value )
		{
			request.AddString("shortCode2", value);
			return this;
		}
		public LogEventRequest_PROCESS_QUARANTINE Set_shortCode3( string value )
		{
			request.AddString("shortCode3", value);
			return this;
		}
		
	}
}   
