using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for POST_TO_SHARD_2, a separate event key with the same attributes as
	/// POST_TO_SHARD.
	/// </summary>
	public class LogEventRequest_POST_TO_SHARD_2 : GSTypedRequest<LogEventRequest_POST_TO_SHARD_2,LogEventResponse>
	{
		public LogEventRequest_POST_TO_SHARD_2() : base("LogEventRequest")
		{
			// The _2 suffix is part of the key, so this request reaches a different event from
			// POST_TO_SHARD.
			request.AddString("eventKey", "POST_TO_SHARD_2");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_POST_TO_SHARD_2 Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogEventRequest_POST_TO_SHARD_2 Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		
	}
}   
