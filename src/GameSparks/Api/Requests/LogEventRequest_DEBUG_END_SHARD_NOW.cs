/*
 * Builds a LogEventRequest keyed DEBUG_END_SHARD_NOW with no fields beyond the event key. The
 * reply object is wrapped uncast in a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_DEBUG_END_SHARD_NOW : GSTypedRequest<LogEventRequest_DEBUG_END_SHARD_NOW, LogEventResponse>
	{
		public LogEventRequest_DEBUG_END_SHARD_NOW() : base("LogEventRequest")
		{
			request.AddString("eventKey", "DEBUG_END_SHARD_NOW");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		

	}
}
