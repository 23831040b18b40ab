/*
 * Builds a GameSparks LogEventRequest that carries only the event key DOWNLOAD_LOCALIZATION_DELTA,
 * with no other attributes, and wraps its answer as a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_DOWNLOAD_LOCALIZATION_DELTA : GSTypedRequest<LogEventRequest_DOWNLOAD_LOCALIZATION_DELTA, LogEventResponse>
	{
		public LogEventRequest_DOWNLOAD_LOCALIZATION_DELTA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "DOWNLOAD_LOCALIZATION_DELTA");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
	}
}
