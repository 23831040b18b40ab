using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for PURGE_SYSTEM_UPLOADED_FILES, taking one playerID attribute.
	/// </summary>
	public class LogEventRequest_PURGE_SYSTEM_UPLOADED_FILES : GSTypedRequest<LogEventRequest_PURGE_SYSTEM_UPLOADED_FILES,LogEventResponse>
	{
		public LogEventRequest_PURGE_SYSTEM_UPLOADED_FILES() : base("LogEventRequest")
		{
			request.AddString("eventKey", "PURGE_SYSTEM_UPLOADED_FILES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_PURGE_SYSTEM_UPLOADED_FILES Set_playerID( string value )
		{
			// The key is playerID with a capital D, unlike the targetPlayerId and sourcePlayerId
			// keys in other events.
			request.AddString("playerID", value);
			return this;
		}
		
	}
}   
