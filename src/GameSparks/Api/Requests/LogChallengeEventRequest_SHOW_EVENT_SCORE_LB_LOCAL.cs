/*
 * Builds the challenge-scoped SHOW_EVENT_SCORE_LB_LOCAL request. The constructor fixes the type
 * and event key, and the chained setters add the instance id, two long scores and a country string
 * to the same request. The reply is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge-scoped form of SHOW_EVENT_SCORE_LB_LOCAL.
	/// </summary>
	public class LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL : GSTypedRequest<LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL, LogChallengeEventResponse>
	{
		/// <summary>
		/// Only the eventKey string sets this constructor apart from the other challenge event
		/// constructors.
		/// </summary>
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SHOW_EVENT_SCORE_LB_LOCAL");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Challenge instance the event is logged against.
		/// </summary>
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// SCORE1, SCORE2 and COUNTRY are the same keys POST_FAME_AND_POWER uses, and only the
		/// event key tells the two requests apart.
		/// </summary>
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL Set_SCORE1( long value )
		{
			request.AddNumber("SCORE1", value);
			return this;
		}
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL Set_SCORE2( long value )
		{
			request.AddNumber("SCORE2", value);
			return this;
		}
		public LogChallengeEventRequest_SHOW_EVENT_SCORE_LB_LOCAL Set_COUNTRY( string value )
		{
			request.AddString("COUNTRY", value);
			return this;
		}
	}
}
