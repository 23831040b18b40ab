// Stands in for the backend SDK's plain LogEventRequest: an event key with free attributes.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
	{
		public LogEventRequest() : base("LogEventRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest SetEventKey(string eventKey) { request.AddString("eventKey", eventKey); return this; }

		public LogEventRequest SetEventAttribute(string key, string value) { request.AddString(key, value); return this; }

		public LogEventRequest SetEventAttribute(string key, long value) { request.AddNumber(key, value); return this; }
	}
}
