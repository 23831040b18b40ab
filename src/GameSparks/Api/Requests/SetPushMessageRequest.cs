/*
 * Builds requests for the SET_PUSH_MESSAGE_FLAG event, either plain or tied to a challenge
 * instance. Each constructor fixes the eventKey, the setters add fields and return the same
 * object, and BuildResponse wraps the reply. For example, calling Set_key("k").Set_state(1) on a
 * new plain request leaves eventKey "SET_PUSH_MESSAGE_FLAG", key "k" and state 1 in the request
 * data.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SET_PUSH_MESSAGE_FLAG : GSTypedRequest<LogEventRequest_SET_PUSH_MESSAGE_FLAG, LogEventResponse>
	{
		public LogEventRequest_SET_PUSH_MESSAGE_FLAG() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_PUSH_MESSAGE_FLAG");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_SET_PUSH_MESSAGE_FLAG Set_key( string value )
		{
			request.AddString("key", value);
			return this;
		}
		
		/// <summary>
		/// The state is added as a number rather than a boolean, so callers pass a long.
		/// </summary>
		public LogEventRequest_SET_PUSH_MESSAGE_FLAG Set_state( long value )
		{
			request.AddNumber("state", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It carries the same key and state fields and adds SetChallengeInstanceId,
	/// which the plain variant does not have.
	/// </summary>
	public class LogChallengeEventRequest_SET_PUSH_MESSAGE_FLAG : GSTypedRequest<LogChallengeEventRequest_SET_PUSH_MESSAGE_FLAG, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_PUSH_MESSAGE_FLAG() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_PUSH_MESSAGE_FLAG");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_SET_PUSH_MESSAGE_FLAG SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SET_PUSH_MESSAGE_FLAG Set_key( string value )
		{
			request.AddString("key", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_PUSH_MESSAGE_FLAG Set_state( long value )
		{
			request.AddNumber("state", value);
			return this;
		}
	}
}
