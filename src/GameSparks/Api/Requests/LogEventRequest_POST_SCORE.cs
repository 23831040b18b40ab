using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged POST_SCORE that sends one long SCORE and one CITY_NAME
	/// string. The reply is wrapped as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_POST_SCORE : GSTypedRequest<LogEventRequest_POST_SCORE, LogEventResponse>
	{
		public LogEventRequest_POST_SCORE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_SCORE");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// The score goes through AddNumber, so it is sent as a number and not as text.
		/// </summary>
		public LogEventRequest_POST_SCORE Set_SCORE( long value )
		{
			request.AddNumber("SCORE", value);
			return this;
		}
		public LogEventRequest_POST_SCORE Set_CITY_NAME( string value )
		{
			request.AddString("CITY_NAME", value);
			return this;
		}
	}
}
