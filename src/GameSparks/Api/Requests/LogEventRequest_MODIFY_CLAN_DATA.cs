using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged MODIFY_CLAN_DATA with setters for seven clan attributes.
	/// Five of them are strings and two are numbers sent through AddNumber. Each setter returns
	/// this for chaining, and BuildResponse yields a LogEventResponse.
	/// </summary>
	public class LogEventRequest_MODIFY_CLAN_DATA : GSTypedRequest<LogEventRequest_MODIFY_CLAN_DATA, LogEventResponse>
	{
		public LogEventRequest_MODIFY_CLAN_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "MODIFY_CLAN_DATA");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_MODIFY_CLAN_DATA Set_teamName( string value )
		{
			request.AddString("teamName", value);
			return this;
		}
		public LogEventRequest_MODIFY_CLAN_DATA Set_teamDescription( string value )
		{
			request.AddString("teamDescription", value);
			return this;
		}
		public LogEventRequest_MODIFY_CLAN_DATA Set_banner( string value )
		{
			request.AddString("banner", value);
			return this;
		}
		/// <summary>
		/// isOpen is a long, not a bool, and is passed through AddNumber as given.
		/// </summary>
		public LogEventRequest_MODIFY_CLAN_DATA Set_isOpen( long value )
		{
			request.AddNumber("isOpen", value);
			return this;
		}
		/// <summary>
		/// minFame is a long sent as a number, with no bounds applied by this method.
		/// </summary>
		public LogEventRequest_MODIFY_CLAN_DATA Set_minFame( long value )
		{
			request.AddNumber("minFame", value);
			return this;
		}
		public LogEventRequest_MODIFY_CLAN_DATA Set_languageCode( string value )
		{
			request.AddString("languageCode", value);
			return this;
		}
		/// <summary>
		/// The team key is teamID with a capital ID.
		/// </summary>
		public LogEventRequest_MODIFY_CLAN_DATA Set_teamID( string value )
		{
			request.AddString("teamID", value);
			return this;
		}
	}
}
