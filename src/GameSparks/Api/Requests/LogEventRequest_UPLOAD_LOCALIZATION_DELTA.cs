/*
 * Builds a GameSparks LogEventRequest with the event key UPLOAD_LOCALIZATION_DELTA. Set_base64
 * adds its string under the key base64 and returns the same request for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_UPLOAD_LOCALIZATION_DELTA : GSTypedRequest<LogEventRequest_UPLOAD_LOCALIZATION_DELTA, LogEventResponse>
	{
		public LogEventRequest_UPLOAD_LOCALIZATION_DELTA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UPLOAD_LOCALIZATION_DELTA");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// An object that is not GSData reaches LogEventResponse as null because of the as
			// cast.
			return new LogEventResponse(response as GSData);
		}

		public LogEventRequest_UPLOAD_LOCALIZATION_DELTA Set_base64( string value )
		{
			request.AddString("base64", value);
			return this;
		}
	}
}
