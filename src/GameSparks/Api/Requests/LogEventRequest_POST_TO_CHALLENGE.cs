using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Builds a LogEventRequest tagged POST_TO_CHALLENGE. Chained setters add three numeric scores,
	/// two partition strings and three clan strings, each returning this. BuildResponse wraps the
	/// reply as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_POST_TO_CHALLENGE : GSTypedRequest<LogEventRequest_POST_TO_CHALLENGE, LogEventResponse>
	{
		public LogEventRequest_POST_TO_CHALLENGE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "POST_TO_CHALLENGE");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// These score keys are lowercase (score1, score2, score3), unlike the uppercase SCORE1
		/// style in other classes, and they are sent exactly as spelled.
		/// </summary>
		public LogEventRequest_POST_TO_CHALLENGE Set_score1( long value )
		{
			request.AddNumber("score1", value);
			return this;
		}
		public LogEventRequest_POST_TO_CHALLENGE Set_score2( long value )
		{
			request.AddNumber("score2", value);
			return this;
		}
		public LogEventRequest_POST_TO_CHALLENGE Set_score3( long value )
		{
			request.AddNumber("score3", value);
			return this;
		}
		public LogEventRequest_POST_TO_CHALLENGE Set_partition( string value )
		{
			request.AddString("partition", value);
			return this;
		}
		/// <summary>
		/// partition2 is its own key, separate from partition, so both can be sent at once.
		/// </summary>
		public LogEventRequest_POST_TO_CHALLENGE Set_partition2( string value )
		{
			request.AddString("partition2", value);
			return this;
		}
		/// <summary>
		/// clanId, clanName and clanIcon are plain strings that are stored without any checks in
		/// these methods.
		/// </summary>
		public LogEventRequest_POST_TO_CHALLENGE Set_clanId( string value )
		{
			request.AddString("clanId", value);
			return this;
		}
		public LogEventRequest_POST_TO_CHALLENGE Set_clanName( string value )
		{
			request.AddString("clanName", value);
			return this;
		}
		public LogEventRequest_POST_TO_CHALLENGE Set_clanIcon( string value )
		{
			request.AddString("clanIcon", value);
			return this;
		}
	}
}
