using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for REPLACE_PLAYER_FILES, sending a sourcePlayerId string.
	/// </summary>
	public class LogEventRequest_REPLACE_PLAYER_FILES : GSTypedRequest<LogEventRequest_REPLACE_PLAYER_FILES,LogEventResponse>
	{
		public LogEventRequest_REPLACE_PLAYER_FILES() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REPLACE_PLAYER_FILES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_REPLACE_PLAYER_FILES Set_sourcePlayerId( string value )
		{
			request.AddString("sourcePlayerId", value);
			return this;
		}
		
	}
}   
