using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge form of POST_TO_CLAN, logged against one challenge instance through
	/// LogChallengeEventRequest.
	/// </summary>
	public class LogChallengeEventRequest_POST_TO_CLAN : GSTypedRequest<LogChallengeEventRequest_POST_TO_CLAN,LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_POST_TO_CLAN() : base("LogChallengeEventRequest")
		{
			// Same event key as the plain request; only the endpoint and the response type differ.
			request.AddString("eventKey", "POST_TO_CLAN");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response) 
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Names the challenge instance the event is logged against; the attributes that follow are
		/// those of the plain form.
		/// </summary>
		public  LogChallengeEventRequest_POST_TO_CLAN SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CLAN Set_score1( long value )
		{
			// Attribute names here must stay identical to the plain form, since both send the same
			// event.
			request.AddNumber("score1", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CLAN Set_score2( long value )
		{
			request.AddNumber("score2", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CLAN Set_score3( long value )
		{
			request.AddNumber("score3", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CLAN Set_partition( string value )
		{
			request.AddString("partition", value);
			return this;
		}
		public LogChallengeEventRequest_POST_TO_CLAN Set_partition2( string value )
		{
			request.AddString("partition2", value);
			return this;
		}
		
	}
}   
