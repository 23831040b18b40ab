using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of PURGE_SYSTEM_UPLOADED_FILES, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_PURGE_SYSTEM_UPLOADED_FILES : GSTypedRequest<LogChallengeEventRequest_PURGE_SYSTEM_UPLOADED_FILES,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_PURGE_SYSTEM_UPLOADED_FILES() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "PURGE_SYSTEM_UPLOADED_FILES");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_PURGE_SYSTEM_UPLOADED_FILES SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_PURGE_SYSTEM_UPLOADED_FILES Set_playerID( string value )
		{
			// Same playerID key as the plain form; the capital D must be kept.
			request.AddString("playerID", value);
			return this;
		}
		
	}
}   
