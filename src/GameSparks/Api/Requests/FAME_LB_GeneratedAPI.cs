/*
 * Builds typed GameSparks leaderboard requests tied to the FAME_LB leaderboard and reads their
 * replies as rows that carry SCORE1 and SCORE2. Each request class fixes the leaderboard short
 * code in its constructor, so callers only add optional fields through chained setters. Each
 * setter writes one key into the inherited request object and returns the same instance. When a
 * reply arrives, BuildResponse wraps the raw object in the matching FAME_LB response subclass,
 * whose Data, First and Last properties turn the data, first and last lists into
 * _LeaderboardEntry_FAME_LB rows.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;


namespace GameSparks.Api.Requests{
	public class LeaderboardDataRequest_FAME_LB : GSTypedRequest<LeaderboardDataRequest_FAME_LB,LeaderboardDataResponse_FAME_LB>
	{
		/// <summary>
		/// The base receives only the generic request type name, so the leaderboard is picked
		/// solely by the leaderboardShortCode key written here, and every instance targets FAME_LB
		/// without the caller setting it.
		/// </summary>
		public LeaderboardDataRequest_FAME_LB() : base("LeaderboardDataRequest"){
			request.AddString("leaderboardShortCode", "FAME_LB");
		}
		
		/// <summary>
		/// Overriding this gives the typed response callback a LeaderboardDataResponse_FAME_LB,
		/// with its score-aware list properties, instead of the plain base response type.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LeaderboardDataResponse_FAME_LB(response);
		}
		
		/// <summary>
		/// Every setter below follows this pattern of one key written and this returned, so a
		/// request chains as new LeaderboardDataRequest_FAME_LB().SetEntryCount(10).SetOffset(20),
		/// which sends entryCount 10 and offset 20 alongside the fixed short code.
		/// </summary>
		public LeaderboardDataRequest_FAME_LB SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetOffset( long offset )
		{
			request.AddNumber("offset", offset );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetSocial( bool social )
		{
			request.AddBoolean("social", social );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes );
			return this;
		}
	}
	
	/// <summary>
	/// Mirrors the data request for the around-me request type, with the same FAME_LB short code,
	/// but it has neither SetOffset nor SetChallengeInstanceId.
	/// </summary>
	public class AroundMeLeaderboardRequest_FAME_LB : GSTypedRequest<AroundMeLeaderboardRequest_FAME_LB,AroundMeLeaderboardResponse_FAME_LB>
	{
		public AroundMeLeaderboardRequest_FAME_LB() : base("AroundMeLeaderboardRequest"){
			request.AddString("leaderboardShortCode", "FAME_LB");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new AroundMeLeaderboardResponse_FAME_LB(response);
		}
		
		public AroundMeLeaderboardRequest_FAME_LB SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB SetSocial( bool social )
		{
			request.AddBoolean("social", social );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes );
			return this;
		}
	} 
}
namespace GameSparks.Api.Responses{
	/// <summary>
	/// Wraps one leaderboard row, which the base class holds in response; the two score columns are
	/// looked up by key on every access rather than stored.
	/// </summary>
	public class _LeaderboardEntry_FAME_LB : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_FAME_LB(GSData data) : base(data){}
		public long? SCORE1{
			get{return response.GetNumber("SCORE1");}
		}
		public long? SCORE2{
			get{return response.GetNumber("SCORE2");}
		}
	}
	
	public class LeaderboardDataResponse_FAME_LB : LeaderboardDataResponse
	{		
		public LeaderboardDataResponse_FAME_LB(GSData data) : base(data){}
		
		/// <summary>
		/// Each read builds a new GSEnumerable over the data list, and the lambda turns each GSData
		/// element into a _LeaderboardEntry_FAME_LB; nothing is cached between reads.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_FAME_LB> Data_FAME_LB{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_FAME_LB(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB> First_FAME_LB{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_FAME_LB(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB> Last_FAME_LB{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_FAME_LB(data); });}
		}
	}
	
	/// <summary>
	/// Exposes the same three list views as the data response, so code that walks rows can handle
	/// both reply types in the same way.
	/// </summary>
	public class AroundMeLeaderboardResponse_FAME_LB : AroundMeLeaderboardResponse
	{		
		public AroundMeLeaderboardResponse_FAME_LB(GSData data) : base(data){}
		
		public GSEnumerable<_LeaderboardEntry_FAME_LB> Data_FAME_LB{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_FAME_LB(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB> First_FAME_LB{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_FAME_LB(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB> Last_FAME_LB{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_FAME_LB(data); });}
		}
	}
	
}
