using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of REPLACE_BATCH_UPLOAD, logged against a challenge instance.
	/// </summary>
	public class LogChallengeEventRequest_REPLACE_BATCH_UPLOAD : GSTypedRequest<LogChallengeEventRequest_REPLACE_BATCH_UPLOAD,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REPLACE_BATCH_UPLOAD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "REPLACE_BATCH_UPLOAD");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_REPLACE_BATCH_UPLOAD SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_REPLACE_BATCH_UPLOAD Set_batchId( string value )
		{
			// batchId uses the same key as in the plain form.
			request.AddString("batchId", value);
			return this;
		}
		
	}
}   
