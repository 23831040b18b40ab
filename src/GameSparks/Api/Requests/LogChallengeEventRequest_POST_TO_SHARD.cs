using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of POST_TO_SHARD, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_POST_TO_SHARD : GSTypedRequest<LogChallengeEventRequest_POST_TO_SHARD,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_TO_SHARD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_TO_SHARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_POST_TO_SHARD SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_SHARD Set_SCORE1( long value )
		{
			// Same upper-case keys as the plain form, so both feed the same event definition.
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_SHARD Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		
	}
}   
