/*
 * Builds a LogEventRequest keyed CREATE_CLAN. Chained setters add isOpen and minRequirement as
 * numbers and description, clanName and iconCode as strings, and the reply is wrapped in a
 * LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CREATE_CLAN : GSTypedRequest<LogEventRequest_CREATE_CLAN, LogEventResponse>
	{
		public LogEventRequest_CREATE_CLAN() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CREATE_CLAN");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		
		/// <summary>
		/// isOpen is a long, so a yes/no choice is passed as a number.
		/// </summary>
		public LogEventRequest_CREATE_CLAN Set_isOpen( long value )
		{
			request.AddNumber("isOpen", value);
			return this;
		}

		public LogEventRequest_CREATE_CLAN Set_minRequirement( long value )
		{
			request.AddNumber("minRequirement", value);
			return this;
		}

		public LogEventRequest_CREATE_CLAN Set_description( string value )
		{
			request.AddString("description", value);
			return this;
		}

		/// <summary>
		/// clanName is added as given, and uniqueness or length is not checked here.
		/// </summary>
		public LogEventRequest_CREATE_CLAN Set_clanName( string value )
		{
			request.AddString("clanName", value);
			return this;
		}

		public LogEventRequest_CREATE_CLAN Set_iconCode( string value )
		{
			request.AddString("iconCode", value);
			return this;
		}
	}
}
