/*
 * Builds a LogChallengeEventRequest for the RESET_MY_ORB_REQUESTS event. The constructor fixes the
 * endpoint and event key, and SetChallengeInstanceId adds the instance and returns the same object
 * for chaining.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of RESET_MY_ORB_REQUESTS; the challenge instance is its only attribute.
	/// </summary>
	public class LogChallengeEventRequest_RESET_MY_ORB_REQUESTS : GSTypedRequest<LogChallengeEventRequest_RESET_MY_ORB_REQUESTS,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_RESET_MY_ORB_REQUESTS() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "RESET_MY_ORB_REQUESTS");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			// The reply is wrapped as LogChallengeEventResponse, not the LogEventResponse that the
			// plain forms use.
			return new LogChallengeEventResponse(response);
		}
		
		public  LogChallengeEventRequest_RESET_MY_ORB_REQUESTS SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

	}
}   
