using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged JOIN_REQUEST_ACCEPTED. The constructor stores the event key
	/// in the inherited request. Four chained string setters add teamId, targetPlayerId, messageId
	/// and additional, and BuildResponse wraps the reply as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_JOIN_REQUEST_ACCEPTED : GSTypedRequest<LogEventRequest_JOIN_REQUEST_ACCEPTED, LogEventResponse>
	{
		public LogEventRequest_JOIN_REQUEST_ACCEPTED() : base("LogEventRequest")
		{
			request.AddString("eventKey", "JOIN_REQUEST_ACCEPTED");
		}

		/// <summary>
		/// The reply type here is LogEventResponse, not the LogChallengeEventResponse used by the
		/// challenge variant of the same event.
		/// </summary>
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// The key is teamId with a lowercase d; the string is sent exactly as written.
		/// </summary>
		public LogEventRequest_JOIN_REQUEST_ACCEPTED Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		public LogEventRequest_JOIN_REQUEST_ACCEPTED Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		public LogEventRequest_JOIN_REQUEST_ACCEPTED Set_messageId( string value )
		{
			request.AddString("messageId", value);
			return this;
		}
		public LogEventRequest_JOIN_REQUEST_ACCEPTED Set_additional( string value )
		{
			request.AddString("additional", value);
			return this;
		}
	}
}
