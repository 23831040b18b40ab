/*
 * Builds a GameSparks LogEventRequest that carries only the event key FIND_SHARD and wraps its
 * answer as a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_FIND_SHARD : GSTypedRequest<LogEventRequest_FIND_SHARD, LogEventResponse>
	{
		public LogEventRequest_FIND_SHARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "FIND_SHARD");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
	}
}
