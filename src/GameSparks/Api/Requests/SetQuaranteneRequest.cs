/*
 * Builds requests for the SET_QUARANTINE event, either plain or within a challenge instance. The
 * constructor fixes the eventKey. The plain variant's five setters add a target player, two
 * numeric fields and two text fields, and each returns the same object so calls chain in any
 * order. BuildResponse wraps the reply in the typed response. A setter that is never called leaves
 * its field out of the request entirely; no default value is sent.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SET_QUARANTINE : GSTypedRequest<LogEventRequest_SET_QUARANTINE, LogEventResponse>
	{
		public LogEventRequest_SET_QUARANTINE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_QUARANTINE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_SET_QUARANTINE Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		
		/// <summary>
		/// Both "quarantine" and "deleteDocument" go in as longs, and this class adds them without
		/// checking their values.
		/// </summary>
		public LogEventRequest_SET_QUARANTINE Set_quarantine( long value )
		{
			request.AddNumber("quarantine", value);
			return this;
		}
		
		public LogEventRequest_SET_QUARANTINE Set_deleteDocument( long value )
		{
			request.AddNumber("deleteDocument", value);
			return this;
		}
		
		public LogEventRequest_SET_QUARANTINE Set_reason( string value )
		{
			request.AddString("reason", value);
			return this;
		}
		
		/// <summary>
		/// The reason and comments strings go in exactly as given; nothing here checks their length
		/// or content.
		/// </summary>
		public LogEventRequest_SET_QUARANTINE Set_comments( string value )
		{
			request.AddString("comments", value);
			return this;
		}
	}
	
	/// <summary>
	/// Challenge variant. It has the same five fields plus SetChallengeInstanceId, and its reply is
	/// a LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_SET_QUARANTINE : GSTypedRequest<LogChallengeEventRequest_SET_QUARANTINE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SET_QUARANTINE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SET_QUARANTINE");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_SET_QUARANTINE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SET_QUARANTINE Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_QUARANTINE Set_quarantine( long value )
		{
			request.AddNumber("quarantine", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_QUARANTINE Set_deleteDocument( long value )
		{
			request.AddNumber("deleteDocument", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_QUARANTINE Set_reason( string value )
		{
			request.AddString("reason", value);
			return this;
		}
		
		public LogChallengeEventRequest_SET_QUARANTINE Set_comments( string value )
		{
			request.AddString("comments", value);
			return this;
		}
	}
}
