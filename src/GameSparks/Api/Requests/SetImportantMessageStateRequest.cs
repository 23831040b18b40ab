/*
 * Builds the two request types for the SET_IMPORTANT_MESSAGE_STATE event: one logs a plain event,
 * the other logs it against a challenge instance. Each constructor writes the fixed eventKey into
 * the inherited request data. Each setter adds one named field and returns the same object, so
 * calls can chain. BuildResponse wraps the server's reply in the matching typed response. Values
 * are stored as given, and nothing here checks ranges or required fields.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Plain variant. The generic arguments bind the chained setters' return type to this class and
	/// bind the reply to LogEventResponse.
	/// </summary>
	public class LogEventRequest_SET_IMPORTANT_MESSAGE_STATE : GSTypedRequest<LogEventRequest_SET_IMPORTANT_MESSAGE_STATE, LogEventResponse>
	{
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE() : base("LogEventRequest")
		{
			// Set in the constructor, so the event key is already present before any setter runs
			// and cannot be left out.
			request.AddString("eventKey", "SET_IMPORTANT_MESSAGE_STATE");
		}

		/// <summary>
		/// Casts the raw reply to GSData. If the reply object has some other runtime type, the cast
		/// throws InvalidCastException.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_messageId( string value )
		{
			request.AddString("messageId", value);
			return this;
		}
		
		/// <summary>
		/// Takes a long and stores it as a number under "seen". The consumed, deleted and timestamp
		/// setters below work the same way, each under its own key.
		/// </summary>
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_seen( long value )
		{
			request.AddNumber("seen", value);
			return this;
		}
		
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_consumed( long value )
		{
			request.AddNumber("consumed", value);
			return this;
		}
		
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_deleted( long value )
		{
			request.AddNumber("deleted", value);
			return this;
		}
		
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_timestamp( long value )
		{
			request.AddNumber("timestamp", value);
			return this;
		}
		
		public LogEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_type( string value )
		{
			request.AddString("type", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It has the same fields as the plain variant plus SetChallengeInstanceId,
	/// and its reply is wrapped as a LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE : GSTypedRequest<LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_IMPORTANT_MESSAGE_STATE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		/// <summary>
		/// Stores the value under "challengeInstanceId", a key separate from all of the event's own
		/// fields.
		/// </summary>
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_messageId( string value )
		{
			request.AddString("messageId", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_seen( long value )
		{
			request.AddNumber("seen", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_consumed( long value )
		{
			request.AddNumber("consumed", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_deleted( long value )
		{
			request.AddNumber("deleted", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_timestamp( long value )
		{
			request.AddNumber("timestamp", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_IMPORTANT_MESSAGE_STATE Set_type( string value )
		{
			request.AddString("type", value);
			return this;
		}
	}
}
