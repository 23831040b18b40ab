using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged NORMALIZE_CONSUMED that carries only its event key and wraps
	/// the reply as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_NORMALIZE_CONSUMED : GSTypedRequest<LogEventRequest_NORMALIZE_CONSUMED, LogEventResponse>
	{
		public LogEventRequest_NORMALIZE_CONSUMED() : base("LogEventRequest")
		{
			request.AddString("eventKey", "NORMALIZE_CONSUMED");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
	}
}
