/*
 * Builds requests for the SHOW_EVENT_SCORE_LB event, either plain or within a challenge instance.
 * These classes have the same shape as the fame leaderboard requests, and only the eventKey string
 * differs. The constructor writes that key, the two setters add SCORE1 and SCORE2 as numbers and
 * return the same object, and BuildResponse wraps the reply in the typed response.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SHOW_EVENT_SCORE_LB : GSTypedRequest<LogEventRequest_SHOW_EVENT_SCORE_LB, LogEventResponse>
	{
		public LogEventRequest_SHOW_EVENT_SCORE_LB() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SHOW_EVENT_SCORE_LB");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_SHOW_EVENT_SCORE_LB Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		
		/// <summary>
		/// Writes "SCORE2" independently of SCORE1. If only one setter is called, the other field
		/// is missing from the request.
		/// </summary>
		public LogEventRequest_SHOW_EVENT_SCORE_LB Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It adds SetChallengeInstanceId and wraps its reply as a
	/// LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_SHOW_EVENT_SCORE_LB : GSTypedRequest<LogChallengeEventRequest_SHOW_EVENT_SCORE_LB, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SHOW_EVENT_SCORE_LB");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
	}
}
