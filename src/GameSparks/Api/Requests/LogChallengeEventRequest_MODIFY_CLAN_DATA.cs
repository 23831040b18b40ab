/*
 * Builds a LogChallengeEventRequest tagged MODIFY_CLAN_DATA, with setters for a challenge instance
 * and seven clan attributes. Strings go through AddString, and isOpen and minFame go through
 * AddNumber as longs. Each setter returns this so calls can be chained, and replies are wrapped as
 * a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_MODIFY_CLAN_DATA : GSTypedRequest<LogChallengeEventRequest_MODIFY_CLAN_DATA, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_MODIFY_CLAN_DATA() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "MODIFY_CLAN_DATA");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_MODIFY_CLAN_DATA SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_teamName( string value )
		{
			request.AddString("teamName", value);
			return this;
		}
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_teamDescription( string value )
		{
			request.AddString("teamDescription", value);
			return this;
		}
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_banner( string value )
		{
			request.AddString("banner", value);
			return this;
		}
		/// <summary>
		/// isOpen is sent as a long number, not as a boolean, so the caller supplies the numeric
		/// value directly.
		/// </summary>
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_isOpen( long value )
		{
			request.AddNumber("isOpen", value);
			return this;
		}
		/// <summary>
		/// minFame is also a long passed through AddNumber with no range check in this method.
		/// </summary>
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_minFame( long value )
		{
			request.AddNumber("minFame", value);
			return this;
		}
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_languageCode( string value )
		{
			request.AddString("languageCode", value);
			return this;
		}
		/// <summary>
		/// Identifies the team being changed with the key teamID, spelled with a capital ID as in
		/// the other clan classes.
		/// </summary>
		public LogChallengeEventRequest_MODIFY_CLAN_DATA Set_teamID( string value )
		{
			request.AddString("teamID", value);
			return this;
		}
	}
}
