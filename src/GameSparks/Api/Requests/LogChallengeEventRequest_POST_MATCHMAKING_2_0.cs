/*
 * Builds the challenge-scoped POST_MATCHMAKING_2_0 request. The constructor sets the request type
 * and event key. Each setter writes one attribute into the shared request object and returns the
 * same instance, so one chained expression can fill the challenge instance id and all three
 * scores.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge-scoped form of POST_MATCHMAKING_2_0.
	/// </summary>
	public class LogChallengeEventRequest_POST_MATCHMAKING_2_0 : GSTypedRequest<LogChallengeEventRequest_POST_MATCHMAKING_2_0, LogChallengeEventResponse>
	{
		/// <summary>
		/// Every instance starts with the event key already set, so the caller only adds
		/// attributes.
		/// </summary>
		public LogChallengeEventRequest_POST_MATCHMAKING_2_0() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_MATCHMAKING_2_0");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Challenge instance the event is logged against.
		/// </summary>
		public LogChallengeEventRequest_POST_MATCHMAKING_2_0 SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_POST_MATCHMAKING_2_0 Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_MATCHMAKING_2_0 Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		/// <summary>
		/// The score keys are upper-case, so they do not match the lower-case "score3" of
		/// POST_TO_CHALLENGE.
		/// </summary>
		public LogChallengeEventRequest_POST_MATCHMAKING_2_0 Set_SCORE3( long value )
		{
			request.AddNumber("SCORE3", value);
			return this;
		}
	}
}
