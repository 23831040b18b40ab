/*
 * Builds a LogChallengeEventRequest keyed CREATE_CLAN_TASK. Chained setters add the challenge
 * instance id, a taskType string, a force number, an endDate string and three scoreToWinTier
 * numbers.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CREATE_CLAN_TASK : GSTypedRequest<LogChallengeEventRequest_CREATE_CLAN_TASK, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CREATE_CLAN_TASK() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CREATE_CLAN_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CREATE_CLAN_TASK SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN_TASK Set_taskType( string value )
		{
			request.AddString("taskType", value);
			return this;
		}

		/// <summary>
		/// force is a long, not a bool, so any flag-like value must be encoded as a number by the
		/// caller.
		/// </summary>
		public LogChallengeEventRequest_CREATE_CLAN_TASK Set_force( long value )
		{
			request.AddNumber("force", value);
			return this;
		}

		/// <summary>
		/// endDate is sent as a plain string with no parsing or format check here, so the caller
		/// must supply whatever format the receiver expects.
		/// </summary>
		public LogChallengeEventRequest_CREATE_CLAN_TASK Set_endDate( string value )
		{
			request.AddString("endDate", value);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN_TASK Set_scoreToWinTier1( long value )
		{
			request.AddNumber("scoreToWinTier1", value);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN_TASK Set_scoreToWinTier2( long value )
		{
			request.AddNumber("scoreToWinTier2", value);
			return this;
		}

		public LogChallengeEventRequest_CREATE_CLAN_TASK Set_scoreToWinTier3( long value )
		{
			request.AddNumber("scoreToWinTier3", value);
			return this;
		}
	}
}
