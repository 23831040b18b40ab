// Stands in for the backend SDK's LogChallengeEventResponse: the answer to a challenge event.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LogChallengeEventResponse : GSTypedResponse
	{
		public LogChallengeEventResponse(GSData data) : base(data) { }
	}
}
