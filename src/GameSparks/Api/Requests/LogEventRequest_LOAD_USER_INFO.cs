using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged LOAD_USER_INFO that carries one string, playerIdTarget. The
	/// reply comes back as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_LOAD_USER_INFO : GSTypedRequest<LogEventRequest_LOAD_USER_INFO, LogEventResponse>
	{
		public LogEventRequest_LOAD_USER_INFO() : base("LogEventRequest")
		{
			request.AddString("eventKey", "LOAD_USER_INFO");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_LOAD_USER_INFO Set_playerIdTarget( string value )
		{
			request.AddString("playerIdTarget", value);
			return this;
		}
	}
}
