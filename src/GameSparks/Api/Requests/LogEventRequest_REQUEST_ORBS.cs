using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for REQUEST_ORBS, sending team, amount, message and cooldown attributes.
	/// </summary>
	public class LogEventRequest_REQUEST_ORBS : GSTypedRequest<LogEventRequest_REQUEST_ORBS,LogEventResponse>
	{
		public LogEventRequest_REQUEST_ORBS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REQUEST_ORBS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_REQUEST_ORBS Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		public LogEventRequest_REQUEST_ORBS Set_totalRequested( long value )
		{
			// totalRequested and cooldown are sent as 64-bit numbers; their units and limits are
			// decided by the backend event.
			request.AddNumber("totalRequested", value);
			return this;
		}
		public LogEventRequest_REQUEST_ORBS Set_customMessage( string value )
		{
			request.AddString("customMessage", value);
			return this;
		}
		public LogEventRequest_REQUEST_ORBS Set_cooldown( long value )
		{
			request.AddNumber("cooldown", value);
			return this;
		}
		
	}
}   
