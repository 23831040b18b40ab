/*
 * Builds requests for the TEST_EVENT event, either plain or within a challenge instance, with two
 * string target fields and two numeric amount fields. The constructor fixes the eventKey, each
 * setter adds one field and returns the same object, and BuildResponse wraps the reply. For
 * example, Set_targetId("a").Set_amount1(5) on a new plain request holds eventKey, targetId "a"
 * and amount1 5, and leaves out targetId2 and amount2.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_TEST_EVENT : GSTypedRequest<LogEventRequest_TEST_EVENT, LogEventResponse>
	{
		public LogEventRequest_TEST_EVENT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "TEST_EVENT");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_TEST_EVENT Set_targetId( string value )
		{
			request.AddString("targetId", value);
			return this;
		}
		
		/// <summary>
		/// "targetId2" is its own key, so setting both targets sends two separate fields.
		/// </summary>
		public LogEventRequest_TEST_EVENT Set_targetId2( string value )
		{
			request.AddString("targetId2", value);
			return this;
		}
		
		/// <summary>
		/// The amounts go in as longs; nothing here checks their sign or size.
		/// </summary>
		public LogEventRequest_TEST_EVENT Set_amount1( long value )
		{
			request.AddNumber("amount1", value);
			return this;
		}
		
		public LogEventRequest_TEST_EVENT Set_amount2( long value )
		{
			request.AddNumber("amount2", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It has the same four fields plus SetChallengeInstanceId, and its reply is
	/// a LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_TEST_EVENT : GSTypedRequest<LogChallengeEventRequest_TEST_EVENT, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_TEST_EVENT() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "TEST_EVENT");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_TEST_EVENT SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_TEST_EVENT Set_targetId( string value )
		{
			request.AddString("targetId", value);
			return this;
		}
		
		public LogChallengeEventRequest_TEST_EVENT Set_targetId2( string value )
		{
			request.AddString("targetId2", value);
			return this;
		}
		
		public LogChallengeEventRequest_TEST_EVENT Set_amount1( long value )
		{
			request.AddNumber("amount1", value);
			return this;
		}
		
		public LogChallengeEventRequest_TEST_EVENT Set_amount2( long value )
		{
			request.AddNumber("amount2", value);
			return this;
		}
	}
}
