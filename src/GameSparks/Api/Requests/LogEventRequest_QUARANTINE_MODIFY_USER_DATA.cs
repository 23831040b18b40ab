using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for QUARANTINE_MODIFY_USER_DATA, naming a target player with gems and fame as
	/// numbers.
	/// </summary>
	public class LogEventRequest_QUARANTINE_MODIFY_USER_DATA : GSTypedRequest<LogEventRequest_QUARANTINE_MODIFY_USER_DATA,LogEventResponse>
	{
		public LogEventRequest_QUARANTINE_MODIFY_USER_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "QUARANTINE_MODIFY_USER_DATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_QUARANTINE_MODIFY_USER_DATA Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		public LogEventRequest_QUARANTINE_MODIFY_USER_DATA Set_gems( long value )
		{
			// gems and fame are sent as 64-bit numbers; how the server applies them is decided by
			// the backend event.
			request.AddNumber("gems", value);
			return this;
		}
		public LogEventRequest_QUARANTINE_MODIFY_USER_DATA Set_fame( long value )
		{
			request.AddNumber("fame", value);
			return this;
		}
		
	}
}   
