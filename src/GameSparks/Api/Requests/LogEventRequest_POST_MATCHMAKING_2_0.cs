using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged POST_MATCHMAKING_2_0 that carries three long scores. Each
	/// score goes through AddNumber from a chained setter, and the reply is wrapped as a
	/// LogEventResponse.
	/// </summary>
	public class LogEventRequest_POST_MATCHMAKING_2_0 : GSTypedRequest<LogEventRequest_POST_MATCHMAKING_2_0, LogEventResponse>
	{
		public LogEventRequest_POST_MATCHMAKING_2_0() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_MATCHMAKING_2_0");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_POST_MATCHMAKING_2_0 Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogEventRequest_POST_MATCHMAKING_2_0 Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		/// <summary>
		/// SCORE3 is the third numeric key; this class has no string fields at all.
		/// </summary>
		public LogEventRequest_POST_MATCHMAKING_2_0 Set_SCORE3( long value )
		{
			request.AddNumber("SCORE3", value);
			return this;
		}
	}
}
