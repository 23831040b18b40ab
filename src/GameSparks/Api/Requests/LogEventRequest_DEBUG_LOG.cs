/*
 * Builds a LogEventRequest keyed DEBUG_LOG. Chained setters add type, message and clanId as
 * strings, and the reply is wrapped in a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_DEBUG_LOG : GSTypedRequest<LogEventRequest_DEBUG_LOG, LogEventResponse>
	{
		public LogEventRequest_DEBUG_LOG() : base("LogEventRequest")
		{
			request.AddString("eventKey", "DEBUG_LOG");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		
		public LogEventRequest_DEBUG_LOG Set_type( string value )
		{
			request.AddString("type", value);
			return this;
		}

		/// <summary>
		/// message is added as given, with no length limit or null check applied here.
		/// </summary>
		public LogEventRequest_DEBUG_LOG Set_message( string value )
		{
			request.AddString("message", value);
			return this;
		}

		public LogEventRequest_DEBUG_LOG Set_clanId( string value )
		{
			request.AddString("clanId", value);
			return this;
		}
	}
}
