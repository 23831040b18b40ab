using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed builder for the POST_TO_DEATHMATCH event, whose attribute names are upper case.
	/// </summary>
	public class LogEventRequest_POST_TO_DEATHMATCH : GSTypedRequest<LogEventRequest_POST_TO_DEATHMATCH,LogEventResponse>
	{
		public LogEventRequest_POST_TO_DEATHMATCH() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_TO_DEATHMATCH");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_POST_TO_DEATHMATCH Set_SCORE1( long value )
		{
			// Upper-case attribute names such as SCORE1 are distinct from score1 in other events
			// and must not be normalised.
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogEventRequest_POST_TO_DEATHMATCH Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		public LogEventRequest_POST_TO_DEATHMATCH Set_SETUP( string value )
		{
			request.AddString("SETUP", value);
			return this;
		}
		
	}
}   
