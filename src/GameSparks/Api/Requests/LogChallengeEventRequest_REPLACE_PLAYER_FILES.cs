using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of REPLACE_PLAYER_FILES, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_REPLACE_PLAYER_FILES : GSTypedRequest<LogChallengeEventRequest_REPLACE_PLAYER_FILES,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REPLACE_PLAYER_FILES() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "REPLACE_PLAYER_FILES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_REPLACE_PLAYER_FILES SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_REPLACE_PLAYER_FILES Set_sourcePlayerId( string value )
		{
			// sourcePlayerId uses the same key as in the plain form.
			request.AddString("sourcePlayerId", value);
			return this;
		}
		
	}
}   
