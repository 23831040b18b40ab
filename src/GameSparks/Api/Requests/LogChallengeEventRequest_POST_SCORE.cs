/*
 * Builds the challenge-scoped POST_SCORE request. The constructor fixes the type and event key,
 * and the chained setters add the instance id, one score and a city name to the same request
 * before its reply is read as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge-scoped form of POST_SCORE.
	/// </summary>
	public class LogChallengeEventRequest_POST_SCORE : GSTypedRequest<LogChallengeEventRequest_POST_SCORE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_SCORE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_SCORE");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Challenge instance the event is logged against.
		/// </summary>
		public LogChallengeEventRequest_POST_SCORE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// This event uses a single "SCORE" key rather than the numbered SCORE1 form, and the value
		/// is sent as a long.
		/// </summary>
		public LogChallengeEventRequest_POST_SCORE Set_SCORE( long value )
		{
			request.AddNumber("SCORE", value);
			return this;
		}
		public LogChallengeEventRequest_POST_SCORE Set_CITY_NAME( string value )
		{
			request.AddString("CITY_NAME", value);
			return this;
		}
	}
}
