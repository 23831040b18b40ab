/*
 * Builds requests for the SHOW_EVENT_FAME_LB event, either plain or within a challenge instance,
 * each carrying two numeric score fields. The constructor fixes the eventKey, each setter adds one
 * field and returns the same object, and BuildResponse wraps the reply. For example,
 * Set_SCORE1(10).Set_SCORE2(20) gives a request holding eventKey "SHOW_EVENT_FAME_LB", SCORE1 10
 * and SCORE2 20.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SHOW_EVENT_FAME_LB : GSTypedRequest<LogEventRequest_SHOW_EVENT_FAME_LB, LogEventResponse>
	{
		public LogEventRequest_SHOW_EVENT_FAME_LB() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SHOW_EVENT_FAME_LB");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		/// <summary>
		/// The key is the upper-case string "SCORE1", unlike the camel-case keys used by the other
		/// events in this folder.
		/// </summary>
		public LogEventRequest_SHOW_EVENT_FAME_LB Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		
		public LogEventRequest_SHOW_EVENT_FAME_LB Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It takes the same two score fields plus SetChallengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_SHOW_EVENT_FAME_LB : GSTypedRequest<LogChallengeEventRequest_SHOW_EVENT_FAME_LB, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SHOW_EVENT_FAME_LB() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SHOW_EVENT_FAME_LB");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_SHOW_EVENT_FAME_LB SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SHOW_EVENT_FAME_LB Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		
		public LogChallengeEventRequest_SHOW_EVENT_FAME_LB Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
	}
}
