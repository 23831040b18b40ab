/*
 * Builds a LogChallengeEventRequest keyed DEBUG_LOG. Chained setters add a challenge instance id
 * and three strings, type, message and clanId, to the request payload.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_DEBUG_LOG : GSTypedRequest<LogChallengeEventRequest_DEBUG_LOG, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_DEBUG_LOG() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "DEBUG_LOG");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_DEBUG_LOG SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// type, message and clanId are all free strings, and none is required or validated by this
		/// class.
		/// </summary>
		public LogChallengeEventRequest_DEBUG_LOG Set_type( string value )
		{
			request.AddString("type", value);
			return this;
		}

		public LogChallengeEventRequest_DEBUG_LOG Set_message( string value )
		{
			request.AddString("message", value);
			return this;
		}

		/// <summary>
		/// clanId is a string here, matching the string team ids used by the clan-wars requests.
		/// </summary>
		public LogChallengeEventRequest_DEBUG_LOG Set_clanId( string value )
		{
			request.AddString("clanId", value);
			return this;
		}
	}
}
