using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for the POST_TO_CLAN event, sent through the generic LogEventRequest endpoint
	/// and answered with a LogEventResponse.
	/// </summary>
	public class LogEventRequest_POST_TO_CLAN : GSTypedRequest<LogEventRequest_POST_TO_CLAN,LogEventResponse>
	{
		public LogEventRequest_POST_TO_CLAN() : base("LogEventRequest")
		{
			// The event key must match the event's short code on the backend exactly; the server
			// uses it to route the request.
			request.AddString("eventKey", "POST_TO_CLAN");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_POST_TO_CLAN Set_score1( long value )
		{
			// Attribute names are case-sensitive and must match the event definition on the
			// backend.
			request.AddNumber("score1", value);
			return this;
		}
		public LogEventRequest_POST_TO_CLAN Set_score2( long value )
		{
			request.AddNumber("score2", value);
			return this;
		}
		public LogEventRequest_POST_TO_CLAN Set_score3( long value )
		{
			request.AddNumber("score3", value);
			return this;
		}
		public LogEventRequest_POST_TO_CLAN Set_partition( string value )
		{
			request.AddString("partition", value);
			return this;
		}
		public LogEventRequest_POST_TO_CLAN Set_partition2( string value )
		{
			request.AddString("partition2", value);
			return this;
		}
		
	}
}   
