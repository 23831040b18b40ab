/*
 * Builds a GameSparks LogEventRequest with the event key SAVE_SNAPSHOT. Set_gameData adds the game
 * data as a string. The other setters add level, fame, prestige, power, progress, cityLevel and
 * fileSize as long numbers under those keys. Each setter returns the same request for chaining,
 * and this class adds no key whose setter is not called.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SAVE_SNAPSHOT : GSTypedRequest<LogEventRequest_SAVE_SNAPSHOT, LogEventResponse>
	{
		public LogEventRequest_SAVE_SNAPSHOT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SAVE_SNAPSHOT");
		}

		/// <summary>
		/// The response is cast with as GSData, so an object that is not GSData reaches
		/// LogEventResponse as null.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response as GSData);
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_gameData( string value )
		{
			request.AddString("gameData", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_level( long value )
		{
			request.AddNumber("level", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_fame( long value )
		{
			request.AddNumber("fame", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_prestige( long value )
		{
			request.AddNumber("prestige", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_power( long value )
		{
			request.AddNumber("power", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_progress( long value )
		{
			request.AddNumber("progress", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_cityLevel( long value )
		{
			request.AddNumber("cityLevel", value);
			return this;
		}

		public LogEventRequest_SAVE_SNAPSHOT Set_fileSize( long value )
		{
			request.AddNumber("fileSize", value);
			return this;
		}
	}
}
