using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for REPLACE_BATCH_UPLOAD, sending a batchId string.
	/// </summary>
	public class LogEventRequest_REPLACE_BATCH_UPLOAD : GSTypedRequest<LogEventRequest_REPLACE_BATCH_UPLOAD,LogEventResponse>
	{
		public LogEventRequest_REPLACE_BATCH_UPLOAD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REPLACE_BATCH_UPLOAD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_REPLACE_BATCH_UPLOAD Set_batchId( string value )
		{
			request.AddString("batchId", value);
			return this;
		}
		
	}
}   
