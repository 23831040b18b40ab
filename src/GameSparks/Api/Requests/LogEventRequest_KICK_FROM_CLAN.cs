using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged KICK_FROM_CLAN that sends a target player and a team as
	/// strings. The reply is wrapped as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_KICK_FROM_CLAN : GSTypedRequest<LogEventRequest_KICK_FROM_CLAN, LogEventResponse>
	{
		public LogEventRequest_KICK_FROM_CLAN() : base("LogEventRequest")
		{
			request.AddString("eventKey", "KICK_FROM_CLAN");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// The key is written targetPlayerID with a capital ID, matching teamID below.
		/// </summary>
		public LogEventRequest_KICK_FROM_CLAN Set_targetPlayerID( string value )
		{
			request.AddString("targetPlayerID", value);
			return this;
		}
		public LogEventRequest_KICK_FROM_CLAN Set_teamID( string value )
		{
			request.AddString("teamID", value);
			return this;
		}
	}
}
