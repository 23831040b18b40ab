using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged MIGRATE_CLAN_MASTER. Chained setters add teamID and
	/// targetPlayerID as strings and leaveClanOnSuccess as a number, and the reply is wrapped as a
	/// LogEventResponse.
	/// </summary>
	public class LogEventRequest_MIGRATE_CLAN_MASTER : GSTypedRequest<LogEventRequest_MIGRATE_CLAN_MASTER, LogEventResponse>
	{
		public LogEventRequest_MIGRATE_CLAN_MASTER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "MIGRATE_CLAN_MASTER");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_MIGRATE_CLAN_MASTER Set_teamID( string value )
		{
			request.AddString("teamID", value);
			return this;
		}
		public LogEventRequest_MIGRATE_CLAN_MASTER Set_targetPlayerID( string value )
		{
			request.AddString("targetPlayerID", value);
			return this;
		}
		/// <summary>
		/// Uses AddNumber rather than AddString, so the long value is stored as a number.
		/// </summary>
		public LogEventRequest_MIGRATE_CLAN_MASTER Set_leaveClanOnSuccess( long value )
		{
			request.AddNumber("leaveClanOnSuccess", value);
			return this;
		}
	}
}
