/*
 * Builds a LogChallengeEventRequest keyed CREATE_CLAN. Chained setters add the challenge instance
 * id, isOpen and minRequirement as numbers, and description, clanName and iconCode as strings to
 * the request payload.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CREATE_CLAN : GSTypedRequest<LogChallengeEventRequest_CREATE_CLAN, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CREATE_CLAN() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CREATE_CLAN");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CREATE_CLAN SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// isOpen is sent as a long rather than a bool, so a yes/no value must be passed as a
		/// number.
		/// </summary>
		public LogChallengeEventRequest_CREATE_CLAN Set_isOpen( long value )
		{
			request.AddNumber("isOpen", value);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN Set_minRequirement( long value )
		{
			request.AddNumber("minRequirement", value);
			return this;
		}

		/// <summary>
		/// Text fields are added as given, and length and content are not checked in this class.
		/// </summary>
		public LogChallengeEventRequest_CREATE_CLAN Set_description( string value )
		{
			request.AddString("description", value);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN Set_clanName( string value )
		{
			request.AddString("clanName", value);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN Set_iconCode( string value )
		{
			request.AddString("iconCode", value);
			return this;
		}
	}
}
