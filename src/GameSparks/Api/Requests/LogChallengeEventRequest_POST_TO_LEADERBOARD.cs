using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of POST_TO_LEADERBOARD, sent through LogChallengeEventRequest.
	/// </summary>
	public class LogChallengeEventRequest_POST_TO_LEADERBOARD : GSTypedRequest<LogChallengeEventRequest_POST_TO_LEADERBOARD,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_TO_LEADERBOARD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_TO_LEADERBOARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_POST_TO_LEADERBOARD SetChallengeInstanceId(string challengeInstanceId)
		{
			// challengeInstanceId selects the instance the event is logged against; the
			// challengeId attribute set later is a separate field.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_scoreEventKey( string value )
		{
			// The attribute set mirrors the plain form and must stay in step with the backend
			// event definition.
			request.AddString("scoreEventKey", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_partition( string value )
		{
			request.AddString("partition", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_score1( long value )
		{
			request.AddNumber("score1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_score2( long value )
		{
			request.AddNumber("score2", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_score3( long value )
		{
			request.AddNumber("score3", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_LEADERBOARD Set_postAsId( string value )
		{
			request.AddString("postAsId", value);
			return this;
		}
		
	}
}   
