/*
 * Builds a LogChallengeEventRequest keyed CLEAN_UP_TASK. Setters attach a challenge instance id,
 * two numbers (entryCount and expiryDays) and three string names (collectionName, timestampName,
 * uploadName), and each returns this for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogChallengeEventRequest_CLEAN_UP_TASK : GSTypedRequest<LogChallengeEventRequest_CLEAN_UP_TASK, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CLEAN_UP_TASK() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CLEAN_UP_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CLEAN_UP_TASK SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_CLEAN_UP_TASK Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}

		/// <summary>
		/// expiryDays travels as a long, so callers pass a whole number rather than a TimeSpan or a
		/// date.
		/// </summary>
		public LogChallengeEventRequest_CLEAN_UP_TASK Set_expiryDays( long value )
		{
			request.AddNumber("expiryDays", value);
			return this;
		}

		/// <summary>
		/// The three name setters take free strings, and nothing here checks them for null or
		/// emptiness before adding them.
		/// </summary>
		public LogChallengeEventRequest_CLEAN_UP_TASK Set_collectionName( string value )
		{
			request.AddString("collectionName", value);
			return this;
		}

		public LogChallengeEventRequest_CLEAN_UP_TASK Set_timestampName( string value )
		{
			request.AddString("timestampName", value);
			return this;
		}

		public LogChallengeEventRequest_CLEAN_UP_TASK Set_uploadName( string value )
		{
			request.AddString("uploadName", value);
			return this;
		}
	}
}
