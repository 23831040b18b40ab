/*
 * Builds a LogEventRequest keyed CLAN_WARS_SETUP_ARENAS with a team id, five numeric settings and
 * a nested arenas object. It mirrors the challenge-event version without a challenge instance id.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLAN_WARS_SETUP_ARENAS : GSTypedRequest<LogEventRequest_CLAN_WARS_SETUP_ARENAS, LogEventResponse>
	{
		public LogEventRequest_CLAN_WARS_SETUP_ARENAS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_SETUP_ARENAS");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		public LogEventRequest_CLAN_WARS_SETUP_ARENAS Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		
		/// <summary>
		/// compatVersion is a plain long and is not checked against anything here.
		/// </summary>
		public LogEventRequest_CLAN_WARS_SETUP_ARENAS Set_compatVersion( long value )
		{
			request.AddNumber("compatVersion", value);
			return this;
		}
		
		public LogEventRequest_CLAN_WARS_SETUP_ARENAS Set_tier( long value )
		{
			request.AddNumber("tier", value);
			return this;
		}
		
		public LogEventRequest_CLAN_WARS_SETUP_ARENAS Set_deadZone( long value )
		{
			request.AddNumber("deadZone", value);
			return this;
		}
		
		public LogEventRequest_CLAN_WARS_SETUP_ARENAS Set_maxScorePerArena( long value )
		{
			request.AddNumber("maxScorePerArena", value);
			return this;
		}
		
		public LogEventRequest_CLAN_WARS_SETUP_ARENAS Set_arenas( GSData value )
		{
			// arenas is added as an object, so the caller builds the GSData tree, and this class
			// does not inspect it.
			request.AddObject("arenas", value);
			return this;
		}
	}
}
