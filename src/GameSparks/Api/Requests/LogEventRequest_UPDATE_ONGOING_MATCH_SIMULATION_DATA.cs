/*
 * Sends the same event key as the challenge variant, but as a plain LogEventRequest, so no
 * challenge instance id is set. Only the match id and the simulation data string are added before
 * the reply becomes a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA : GSTypedRequest<LogEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA, LogEventResponse>
	{
		/// <summary>
		/// This base name selects the generic event request rather than the challenge one.
		/// </summary>
		public LogEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UPDATE_ONGOING_MATCH_SIMULATION_DATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogEventResponse(response as GSData);
		}
		
		public LogEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA Set_ongoingMatchId( string value )
		{
			request.AddString("ongoingMatchId", value);
			return this;
		}
		public LogEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA Set_combatSimulationDataJson( string value )
		{
			request.AddString("combatSimulationDataJson", value);
			return this;
		}
	}
}
