/*
 * Builds requests for the TEST_PUSH_MESSAGE event, either plain or within a challenge instance,
 * with a target player field and a message text field. The constructor fixes the eventKey, each
 * setter adds one string field and returns the same object, and BuildResponse wraps the reply in
 * the typed response.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_TEST_PUSH_MESSAGE : GSTypedRequest<LogEventRequest_TEST_PUSH_MESSAGE, LogEventResponse>
	{
		public LogEventRequest_TEST_PUSH_MESSAGE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "TEST_PUSH_MESSAGE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_TEST_PUSH_MESSAGE Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		
		/// <summary>
		/// The message text goes in as given, with no length or content check here.
		/// </summary>
		public LogEventRequest_TEST_PUSH_MESSAGE Set_messageText( string value )
		{
			request.AddString("messageText", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It has the same two fields plus SetChallengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_TEST_PUSH_MESSAGE : GSTypedRequest<LogChallengeEventRequest_TEST_PUSH_MESSAGE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_TEST_PUSH_MESSAGE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "TEST_PUSH_MESSAGE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_TEST_PUSH_MESSAGE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_TEST_PUSH_MESSAGE Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		
		public LogChallengeEventRequest_TEST_PUSH_MESSAGE Set_messageText( string value )
		{
			request.AddString("messageText", value);
			return this;
		}
	}
}
