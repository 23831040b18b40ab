using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged POST_FAME_AND_POWER. Two long scores are sent as numbers and
	/// a country as a string, each through a chained setter, and the reply is wrapped as a
	/// LogEventResponse.
	/// </summary>
	public class LogEventRequest_POST_FAME_AND_POWER : GSTypedRequest<LogEventRequest_POST_FAME_AND_POWER, LogEventResponse>
	{
		public LogEventRequest_POST_FAME_AND_POWER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_FAME_AND_POWER");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// The uppercase SCORE1 and SCORE2 keys are the same ones used by
		/// SHOW_EVENT_SCORE_LB_LOCAL.
		/// </summary>
		public LogEventRequest_POST_FAME_AND_POWER Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogEventRequest_POST_FAME_AND_POWER Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		/// <summary>
		/// COUNTRY is stored as a string exactly as passed.
		/// </summary>
		public LogEventRequest_POST_FAME_AND_POWER Set_COUNTRY( string value )
		{
			request.AddString("COUNTRY", value);
			return this;
		}
	}
}
