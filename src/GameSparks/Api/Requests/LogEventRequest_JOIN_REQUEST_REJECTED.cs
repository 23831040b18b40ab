using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged JOIN_REQUEST_REJECTED. It has the same four string setters
	/// as the accepted version, each returning this for chaining, and it turns the reply into a
	/// LogEventResponse.
	/// </summary>
	public class LogEventRequest_JOIN_REQUEST_REJECTED : GSTypedRequest<LogEventRequest_JOIN_REQUEST_REJECTED, LogEventResponse>
	{
		public LogEventRequest_JOIN_REQUEST_REJECTED() : base("LogEventRequest")
		{
			request.AddString("eventKey", "JOIN_REQUEST_REJECTED");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// The setters add teamId, targetPlayerId, messageId and additional in the camel-case
		/// spelling shared with the other join request classes.
		/// </summary>
		public LogEventRequest_JOIN_REQUEST_REJECTED Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		public LogEventRequest_JOIN_REQUEST_REJECTED Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		public LogEventRequest_JOIN_REQUEST_REJECTED Set_messageId( string value )
		{
			request.AddString("messageId", value);
			return this;
		}
		public LogEventRequest_JOIN_REQUEST_REJECTED Set_additional( string value )
		{
			request.AddString("additional", value);
			return this;
		}
	}
}
