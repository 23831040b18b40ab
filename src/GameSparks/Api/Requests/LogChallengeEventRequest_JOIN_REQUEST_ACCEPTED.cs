/*
 * Builds a LogChallengeEventRequest tagged JOIN_REQUEST_ACCEPTED. The constructor fixes eventKey
 * in the inherited request object. The setters then add the challenge instance and four string
 * attributes, each returning this so calls can be chained before sending. BuildResponse turns the
 * reply into a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED : GSTypedRequest<LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "JOIN_REQUEST_ACCEPTED");
		}

		/// <summary>
		/// Receives the raw reply object and wraps it, which is what hands callers a typed
		/// LogChallengeEventResponse.
		/// </summary>
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// The key is spelled teamId with a lowercase d, while the clan classes use teamID; the
		/// string is sent exactly as written.
		/// </summary>
		public LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		public LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		public LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED Set_messageId( string value )
		{
			request.AddString("messageId", value);
			return this;
		}
		public LogChallengeEventRequest_JOIN_REQUEST_ACCEPTED Set_additional( string value )
		{
			request.AddString("additional", value);
			return this;
		}
	}
}
