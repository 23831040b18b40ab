using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged SHOW_EVENT_SCORE_LB_LOCAL. Chained setters add SCORE1 and
	/// SCORE2 as numbers and COUNTRY as a string, and the reply is wrapped as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_SHOW_EVENT_SCORE_LB_LOCAL : GSTypedRequest<LogEventRequest_SHOW_EVENT_SCORE_LB_LOCAL, LogEventResponse>
	{
		public LogEventRequest_SHOW_EVENT_SCORE_LB_LOCAL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SHOW_EVENT_SCORE_LB_LOCAL");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			// Unlike the other builders, this one passes the reply to LogEventResponse as GSData
			// through an explicit cast.
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_SHOW_EVENT_SCORE_LB_LOCAL Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogEventRequest_SHOW_EVENT_SCORE_LB_LOCAL Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		public LogEventRequest_SHOW_EVENT_SCORE_LB_LOCAL Set_COUNTRY( string value )
		{
			request.AddString("COUNTRY", value);
			return this;
		}
	}
}
