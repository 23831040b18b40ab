/*
 * Builds requests for the SET_PRIVATE_CHALLENGE_DATA event, either as a plain event or within a
 * challenge instance. Each constructor fixes the eventKey, each setter adds one field and returns
 * the same object, and BuildResponse wraps the reply. For example, new
 * LogEventRequest_SET_PRIVATE_CHALLENGE_DATA().Set_key("k").Set_challengeId("c") holds eventKey,
 * key and challengeId, and has no value field until Set_value is called.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SET_PRIVATE_CHALLENGE_DATA : GSTypedRequest<LogEventRequest_SET_PRIVATE_CHALLENGE_DATA, LogEventResponse>
	{
		public LogEventRequest_SET_PRIVATE_CHALLENGE_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_PRIVATE_CHALLENGE_DATA");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_SET_PRIVATE_CHALLENGE_DATA Set_key( string value )
		{
			request.AddString("key", value);
			return this;
		}
		
		/// <summary>
		/// Unlike the string setters, this one uses AddObject to add a nested GSData object under
		/// "value".
		/// </summary>
		public LogEventRequest_SET_PRIVATE_CHALLENGE_DATA Set_value( GSData value )
		{
			request.AddObject("value", value);
			return this;
		}
		
		public LogEventRequest_SET_PRIVATE_CHALLENGE_DATA Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
	}
	
	public class LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA : GSTypedRequest<LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_PRIVATE_CHALLENGE_DATA");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		/// <summary>
		/// Writes "challengeInstanceId". Set_challengeId below writes the separate "challengeId"
		/// key, so the two setters cannot stand in for each other.
		/// </summary>
		public LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA Set_key( string value )
		{
			request.AddString("key", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA Set_value( GSData value )
		{
			request.AddObject("value", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_PRIVATE_CHALLENGE_DATA Set_challengeId( string value )
		{
			request.AddString("challengeId", value);
			return this;
		}
	}
}
