using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for POST_TO_SHARD, carrying two upper-case numeric scores.
	/// </summary>
	public class LogEventRequest_POST_TO_SHARD : GSTypedRequest<LogEventRequest_POST_TO_SHARD,LogEventResponse>
	{
		public LogEventRequest_POST_TO_SHARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_TO_SHARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_POST_TO_SHARD Set_SCORE1( long value )
		{
			// Scores are sent as 64-bit numbers; the key names must match the backend event
			// exactly.
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogEventRequest_POST_TO_SHARD Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		
	}
}   
