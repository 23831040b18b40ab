/*
 * Builds the challenge-scoped POST_TO_CHALLENGE request. The constructor sets the request type and
 * event key. The chained setters then add the challenge instance id, three lower-case numeric
 * scores, two partition strings and three clan strings to that one request object. Because each
 * setter returns the same instance, a caller can build and fill the request in one expression, and
 * the reply comes back wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge-scoped form of POST_TO_CHALLENGE.
	/// </summary>
	public class LogChallengeEventRequest_POST_TO_CHALLENGE : GSTypedRequest<LogChallengeEventRequest_POST_TO_CHALLENGE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_TO_CHALLENGE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "POST_TO_CHALLENGE");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Challenge instance the event is logged against.
		/// </summary>
		public LogChallengeEventRequest_POST_TO_CHALLENGE SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// Lower-case score keys, the same as in the standalone variant.
		/// </summary>
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_score1( long value )
		{
			request.AddNumber("score1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_score2( long value )
		{
			request.AddNumber("score2", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_score3( long value )
		{
			request.AddNumber("score3", value);
			return this;
		}
		/// <summary>
		/// Partition values are passed as plain strings under two separate keys, "partition" and
		/// "partition2".
		/// </summary>
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_partition( string value )
		{
			request.AddString("partition", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_partition2( string value )
		{
			request.AddString("partition2", value);
			return this;
		}
		/// <summary>
		/// The key is "clanId", the same as in the standalone variant.
		/// </summary>
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_clanId( string value )
		{
			request.AddString("clanId", value);
			return this;
		}
		/// <summary>
		/// Clan name and icon are separate string keys, and each is added only when its setter is
		/// called.
		/// </summary>
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_clanName( string value )
		{
			request.AddString("clanName", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CHALLENGE Set_clanIcon( string value )
		{
			request.AddString("clanIcon", value);
			return this;
		}
	}
}
