using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of POST_TO_SHARD_2, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_POST_TO_SHARD_2 : GSTypedRequest<LogChallengeEventRequest_POST_TO_SHARD_2,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_TO_SHARD_2() : base("LogChallengeEventRequest")
		{
			// Keeps the _2 suffix, like the plain form, so both reach the same event.
			request.AddString("eventKey", "POST_TO_SHARD_2");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_POST_TO_SHARD_2 SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_SHARD_2 Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_SHARD_2 Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		
	}
}   
