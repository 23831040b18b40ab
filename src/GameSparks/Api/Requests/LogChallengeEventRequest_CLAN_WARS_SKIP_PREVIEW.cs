/*
 * Builds a LogChallengeEventRequest keyed CLAN_WARS_SKIP_PREVIEW that carries a challenge instance
 * id and a team id. The raw response object is handed straight to LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLAN_WARS_SKIP_PREVIEW : GSTypedRequest<LogChallengeEventRequest_CLAN_WARS_SKIP_PREVIEW, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLAN_WARS_SKIP_PREVIEW() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CLAN_WARS_SKIP_PREVIEW");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CLAN_WARS_SKIP_PREVIEW SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// Sets teamId as a string key and, like the other setter, returns this for chaining.
		/// </summary>
		public LogChallengeEventRequest_CLAN_WARS_SKIP_PREVIEW Set_teamId( string value )
		{
			request.AddString("teamId", value);
			return this;
		}
	}
}
