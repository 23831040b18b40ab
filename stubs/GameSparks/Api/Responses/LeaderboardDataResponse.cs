// Stands in for the backend SDK's LeaderboardDataResponse and its entry base.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LeaderboardDataResponse : GSTypedResponse
	{
		public LeaderboardDataResponse(GSData data) : base(data) { }

		public class _LeaderboardData : GSTypedResponse
		{
			public _LeaderboardData(GSData data) : base(data) { }
		}
	}
}
