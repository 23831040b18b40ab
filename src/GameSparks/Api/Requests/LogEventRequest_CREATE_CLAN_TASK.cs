/*
 * Builds a LogEventRequest keyed CREATE_CLAN_TASK. Chained setters add taskType and endDate as
 * strings, plus force and three scoreToWinTier values as numbers.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CREATE_CLAN_TASK : GSTypedRequest<LogEventRequest_CREATE_CLAN_TASK, LogEventResponse>
	{
		public LogEventRequest_CREATE_CLAN_TASK() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CREATE_CLAN_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		
		public LogEventRequest_CREATE_CLAN_TASK Set_taskType( string value )
		{
			request.AddString("taskType", value);
			return this;
		}

		public LogEventRequest_CREATE_CLAN_TASK Set_force( long value )
		{
			request.AddNumber("force", value);
			return this;
		}

		/// <summary>
		/// endDate is a plain string, so its format is whatever the caller supplies, and nothing
		/// here parses it.
		/// </summary>
		public LogEventRequest_CREATE_CLAN_TASK Set_endDate( string value )
		{
			request.AddString("endDate", value);
			return this;
		}

		/// <summary>
		/// The three tier scores are separate keys, so setting one does not fill in the others.
		/// </summary>
		public LogEventRequest_CREATE_CLAN_TASK Set_scoreToWinTier1( long value )
		{
			request.AddNumber("scoreToWinTier1", value);
			return this;
		}

		public LogEventRequest_CREATE_CLAN_TASK Set_scoreToWinTier2( long value )
		{
			request.AddNumber("scoreToWinTier2", value);
			return this;
		}

		public LogEventRequest_CREATE_CLAN_TASK Set_scoreToWinTier3( long value )
		{
			request.AddNumber("scoreToWinTier3", value);
			return this;
		}
	}
}
