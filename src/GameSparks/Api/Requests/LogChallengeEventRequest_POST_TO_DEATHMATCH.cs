using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of POST_TO_DEATHMATCH, logged against the instance passed to
	/// SetChallengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_POST_TO_DEATHMATCH : GSTypedRequest<LogChallengeEventRequest_POST_TO_DEATHMATCH,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_TO_DEATHMATCH() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_TO_DEATHMATCH");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_POST_TO_DEATHMATCH SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_DEATHMATCH Set_SCORE1( long value )
		{
			// Same upper-case attribute names as the plain form; changing the case would send a
			// different attribute.
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_DEATHMATCH Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_DEATHMATCH Set_SETUP( string value )
		{
			request.AddString("SETUP", value);
			return this;
		}
		
	}
}   
