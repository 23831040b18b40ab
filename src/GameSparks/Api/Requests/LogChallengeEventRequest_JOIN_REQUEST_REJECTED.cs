/*
 * Builds a LogChallengeEventRequest tagged JOIN_REQUEST_REJECTED. It carries the same keys as the
 * accepted variant: challengeInstanceId, teamId, targetPlayerId, messageId and additional. Every
 * setter adds one string to the inherited request and returns this, and replies come back as a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_JOIN_REQUEST_REJECTED : GSTypedRequest<LogChallengeEventRequest_JOIN_REQUEST_REJECTED, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_JOIN_REQUEST_REJECTED() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "JOIN_REQUEST_REJECTED");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Writes the challenge instance key that every LogChallengeEventRequest class here sets;
		/// the LogEventRequest versions of these events have no such setter.
		/// </summary>
		public LogChallengeEventRequest_JOIN_REQUEST_REJECTED SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// The key casing is teamId, matching the other join request classes but not the teamID
		/// used by the clan classes.
		/// </summary>
		public LogChallengeEventRequest_JOIN_REQUEST_REJECTED Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
		public LogChallengeEventRequest_JOIN_REQUEST_REJECTED Set_targetPlayerId( string value )
		{
			request.AddString("targetPlayerId", value);
			return this;
		}
		public LogChallengeEventRequest_JOIN_REQUEST_REJECTED Set_messageId( string value )
		{
			request.AddString("messageId", value);
			return this;
		}
		public LogChallengeEventRequest_JOIN_REQUEST_REJECTED Set_additional( string value )
		{
			request.AddString("additional", value);
			return this;
		}
	}
}
