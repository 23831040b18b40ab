/*
 * Builds the challenge-scoped POST_FAME_AND_POWER request. The constructor fixes the request type
 * and event key. The chained setters then add the instance id, two scores and a country to that
 * same request object, and the reply is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge-scoped form of POST_FAME_AND_POWER.
	/// </summary>
	public class LogChallengeEventRequest_POST_FAME_AND_POWER : GSTypedRequest<LogChallengeEventRequest_POST_FAME_AND_POWER, LogChallengeEventResponse>
	{
		/// <summary>
		/// The base class receives the request type name, which selects the challenge log call
		/// rather than LogEventRequest.
		/// </summary>
		public LogChallengeEventRequest_POST_FAME_AND_POWER() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_FAME_AND_POWER");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Challenge instance the event is logged against.
		/// </summary>
		public LogChallengeEventRequest_POST_FAME_AND_POWER SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// Scores go through AddNumber as long values, while COUNTRY goes through AddString.
		/// </summary>
		public LogChallengeEventRequest_POST_FAME_AND_POWER Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_FAME_AND_POWER Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		public LogChallengeEventRequest_POST_FAME_AND_POWER Set_COUNTRY( string value )
		{
			request.AddString("COUNTRY", value);
			return this;
		}
	}
}
