using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for POST_TO_LEADERBOARD, which carries its own scoreEventKey and partition
	/// along with the scores.
	/// </summary>
	public class LogEventRequest_POST_TO_LEADERBOARD : GSTypedRequest<LogEventRequest_POST_TO_LEADERBOARD,LogEventResponse>
	{
		public LogEventRequest_POST_TO_LEADERBOARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_TO_LEADERBOARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_POST_TO_LEADERBOARD Set_scoreEventKey( string value )
		{
			// scoreEventKey travels as an ordinary string attribute; it is separate from the
			// eventKey set in the constructor.
			request.AddString("scoreEventKey", value);
			return this;
		}
		public LogEventRequest_POST_TO_LEADERBOARD Set_partition( string value )
		{
			request.AddString("partition", value);
			return this;
		}
		public LogEventRequest_POST_TO_LEADERBOARD Set_score1( long value )
		{
			request.AddNumber("score1", value);
			return this;
		}
		public LogEventRequest_POST_TO_LEADERBOARD Set_score2( long value )
		{
			request.AddNumber("score2", value);
			return this;
		}
		public LogEventRequest_POST_TO_LEADERBOARD Set_score3( long value )
		{
			request.AddNumber("score3", value);
			return this;
		}
		public LogEventRequest_POST_TO_LEADERBOARD Set_challengeId( string value )
		{
			// challengeId here is an event attribute and is independent of any challenge instance
			// the request is sent for.
			request.AddString("challengeId", value);
			return this;
		}
		public LogEventRequest_POST_TO_LEADERBOARD Set_postAsId( string value )
		{
			// postAsId is sent as one more string attribute; the server decides what it does with
			// it.
			request.AddString("postAsId", value);
			return this;
		}
		
	}
}   
