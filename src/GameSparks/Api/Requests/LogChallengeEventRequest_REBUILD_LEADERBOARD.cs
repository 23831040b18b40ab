using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of REBUILD_LEADERBOARD, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_REBUILD_LEADERBOARD : GSTypedRequest<LogChallengeEventRequest_REBUILD_LEADERBOARD,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REBUILD_LEADERBOARD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "REBUILD_LEADERBOARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_REBUILD_LEADERBOARD SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_REBUILD_LEADERBOARD Set_shortCode( string value )
		{
			// Same shortCode key as the plain form, so both reach the same event attribute.
			request.AddString("shortCode", value);
			return this;
		}
		
	}
}   
