using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for REBUILD_LEADERBOARD, taking one shortCode attribute.
	/// </summary>
	public class LogEventRequest_REBUILD_LEADERBOARD : GSTypedRequest<LogEventRequest_REBUILD_LEADERBOARD,LogEventResponse>
	{
		public LogEventRequest_REBUILD_LEADERBOARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REBUILD_LEADERBOARD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_REBUILD_LEADERBOARD Set_shortCode( string value )
		{
			request.AddString("shortCode", value);
			return this;
		}
		
	}
}   
