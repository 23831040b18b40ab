/*
 * Builds a GameSparks LogEventRequest with the event key FINISH_CLAN_TASK and wraps its answer as
 * a LogEventResponse. Set_challengeId adds the challenge id and returns the same request for
 * chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_FINISH_CLAN_TASK : GSTypedRequest<LogEventRequest_FINISH_CLAN_TASK, LogEventResponse>
	{
		public LogEventRequest_FINISH_CLAN_TASK() : base("LogEventRequest")
		{
			request.AddString("eventKey", "FINISH_CLAN_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_FINISH_CLAN_TASK Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
	}
}
