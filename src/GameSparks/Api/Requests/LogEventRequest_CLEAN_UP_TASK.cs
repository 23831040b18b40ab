/*
 * Builds a LogEventRequest keyed CLEAN_UP_TASK. Chained setters add entryCount and expiryDays as
 * numbers and collectionName, timestampName and uploadName as strings, without the challenge
 * instance id that the challenge-event version carries.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CLEAN_UP_TASK : GSTypedRequest<LogEventRequest_CLEAN_UP_TASK, LogEventResponse>
	{
		public LogEventRequest_CLEAN_UP_TASK() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CLEAN_UP_TASK");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}

		
		/// <summary>
		/// Numbers go in as longs with no range check, so zero or negative counts reach the payload
		/// unchanged.
		/// </summary>
		public LogEventRequest_CLEAN_UP_TASK Set_entryCount( long value )
		{
			request.AddNumber("entryCount", value);
			return this;
		}

		public LogEventRequest_CLEAN_UP_TASK Set_expiryDays( long value )
		{
			request.AddNumber("expiryDays", value);
			return this;
		}

		public LogEventRequest_CLEAN_UP_TASK Set_collectionName( string value )
		{
			request.AddString("collectionName", value);
			return this;
		}

		public LogEventRequest_CLEAN_UP_TASK Set_timestampName( string value )
		{
			request.AddString("timestampName", value);
			return this;
		}

		public LogEventRequest_CLEAN_UP_TASK Set_uploadName( string value )
		{
			request.AddString("uploadName", value);
			return this;
		}
	}
}
