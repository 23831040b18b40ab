/*
 * Builds a GameSparks LogEventRequest with the event key SET_DATA_VERSION. Set_type adds a string,
 * while Set_version and Set_autoIncrement add long numbers; each returns the same request for
 * chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SET_DATA_VERSION : GSTypedRequest<LogEventRequest_SET_DATA_VERSION, LogEventResponse>
	{
		public LogEventRequest_SET_DATA_VERSION() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SET_DATA_VERSION");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// An object that is not GSData reaches LogEventResponse as null because of the as
			// cast.
			return new LogEventResponse(response as GSData);
		}

		public LogEventRequest_SET_DATA_VERSION Set_type( string value )
		{
			request.AddString("type", value);
			return this;
		}

		public LogEventRequest_SET_DATA_VERSION Set_version( long value )
		{
			request.AddNumber("version", value);
			return this;
		}

		public LogEventRequest_SET_DATA_VERSION Set_autoIncrement( long value )
		{
			request.AddNumber("autoIncrement", value);
			return this;
		}
	}
}
