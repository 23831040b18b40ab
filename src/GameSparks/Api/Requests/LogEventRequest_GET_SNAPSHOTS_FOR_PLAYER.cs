/*
 * Builds a GameSparks LogEventRequest with the event key GET_SNAPSHOTS_FOR_PLAYER and wraps its
 * answer as a LogEventResponse. The setters add targetPlayerId as a string and entryCount and
 * offset as numbers. Each setter returns the same request, so calls can be chained before sending.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER : GSTypedRequest<LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER, LogEventResponse>
	{
		public LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_SNAPSHOTS_FOR_PLAYER");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}

		public LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}

		public LogEventRequest_GET_SNAPSHOTS_FOR_PLAYER Set_offset( long value )
		{
			request.AddNumber("offset", value);
			return this;
		}
	}
}
