/*
 * Sends the UPDATE_ONGOING_MATCH_SIMULATION_DATA event against one challenge. The constructor
 * fixes the event key, the chained setters add the challenge instance, the match id and the
 * simulation data as plain strings, and BuildResponse wraps the reply in a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA : GSTypedRequest<LogChallengeEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UPDATE_ONGOING_MATCH_SIMULATION_DATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA Set_ongoingMatchId( string value )
		{
			request.AddString("ongoingMatchId", value);
			return this;
		}
		public LogChallengeEventRequest_UPDATE_ONGOING_MATCH_SIMULATION_DATA Set_combatSimulationDataJson( string value )
		{
			// The simulation data travels as a single string value, so the caller must serialize
			// it to JSON before passing it in.
			request.AddString("combatSimulationDataJson", value);
			return this;
		}
	}
}
