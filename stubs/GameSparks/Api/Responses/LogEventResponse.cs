// Stands in for the backend SDK's LogEventResponse: the answer to an event.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LogEventResponse : GSTypedResponse
	{
		public LogEventResponse(GSData data) : base(data) { }
	}
}
