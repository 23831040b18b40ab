/*
 * Repeats the FAME_LB request and response scheme for the FAME_LB_LOCAL leaderboard, whose rows
 * also carry a COUNTRY string next to SCORE1 and SCORE2. The data request and the around-me
 * request both write the FAME_LB_LOCAL short code when they are built, and their setters then add
 * optional keys one at a time, each returning the same instance for chaining. BuildResponse
 * connects each request to its LOCAL response subclass. The Data, First and Last properties of
 * that subclass wrap each element of the data, first and last lists as a
 * _LeaderboardEntry_FAME_LB_LOCAL row.
 */
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;


namespace GameSparks.Api.Requests{
	public class LeaderboardDataRequest_FAME_LB_LOCAL : GSTypedRequest<LeaderboardDataRequest_FAME_LB_LOCAL,LeaderboardDataResponse_FAME_LB_LOCAL>
	{
		/// <summary>
		/// The short code here is the only thing that separates these requests from the FAME_LB
		/// ones, and the typed classes keep a caller from sending one leaderboard's request and
		/// reading the other's row shape.
		/// </summary>
		public LeaderboardDataRequest_FAME_LB_LOCAL() : base("LeaderboardDataRequest"){
			request.AddString("leaderboardShortCode", "FAME_LB_LOCAL");
		}
		
		/// <summary>
		/// Returns the LOCAL response subclass, so the typed callback can read COUNTRY; returning
		/// the plain base response would hide the per-row accessors.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LeaderboardDataResponse_FAME_LB_LOCAL(response);
		}
		
		/// <summary>
		/// Like every setter in both classes, this writes one key into request and returns this, so
		/// calls chain in any order before the request is sent.
		/// </summary>
		public LeaderboardDataRequest_FAME_LB_LOCAL SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast );
			return this;
		}
		/// <summary>
		/// Only the data request sends an offset; the around-me request below has no matching
		/// setter.
		/// </summary>
		public LeaderboardDataRequest_FAME_LB_LOCAL SetOffset( long offset )
		{
			request.AddNumber("offset", offset );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetSocial( bool social )
		{
			request.AddBoolean("social", social );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds );
			return this;
		}
		public LeaderboardDataRequest_FAME_LB_LOCAL SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes );
			return this;
		}
	}
	
	/// <summary>
	/// Uses the around-me request type name but keeps the FAME_LB_LOCAL short code, and it offers
	/// every data-request setter except SetChallengeInstanceId and SetOffset.
	/// </summary>
	public class AroundMeLeaderboardRequest_FAME_LB_LOCAL : GSTypedRequest<AroundMeLeaderboardRequest_FAME_LB_LOCAL,AroundMeLeaderboardResponse_FAME_LB_LOCAL>
	{
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL() : base("AroundMeLeaderboardRequest"){
			request.AddString("leaderboardShortCode", "FAME_LB_LOCAL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new AroundMeLeaderboardResponse_FAME_LB_LOCAL(response);
		}
		
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetEntryCount( long entryCount )
		{
			request.AddNumber("entryCount", entryCount );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetFriendIds( List<string> friendIds )
		{
			request.AddStringList("friendIds", friendIds );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetIncludeFirst( long includeFirst )
		{
			request.AddNumber("includeFirst", includeFirst );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetIncludeLast( long includeLast )
		{
			request.AddNumber("includeLast", includeLast );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetSocial( bool social )
		{
			request.AddBoolean("social", social );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetTeamIds( List<string> teamIds )
		{
			request.AddStringList("teamIds", teamIds );
			return this;
		}
		public AroundMeLeaderboardRequest_FAME_LB_LOCAL SetTeamTypes( List<string> teamTypes )
		{
			request.AddStringList("teamTypes", teamTypes );
			return this;
		}
	} 
}
namespace GameSparks.Api.Responses{
	/// <summary>
	/// A row of the local leaderboard: it extends the base row type with the same score accessors
	/// as the FAME_LB row plus COUNTRY, each read from response by key on access.
	/// </summary>
	public class _LeaderboardEntry_FAME_LB_LOCAL : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_FAME_LB_LOCAL(GSData data) : base(data){}
		public long? SCORE1{
			get{return response.GetNumber("SCORE1");}
		}
		public long? SCORE2{
			get{return response.GetNumber("SCORE2");}
		}
		/// <summary>
		/// Read as a string through GetString, unlike the two scores, which come back as nullable
		/// longs through GetNumber.
		/// </summary>
		public string COUNTRY{
			get{return response.GetString("COUNTRY");}
		}
	}
	
	public class LeaderboardDataResponse_FAME_LB_LOCAL : LeaderboardDataResponse
	{		
		public LeaderboardDataResponse_FAME_LB_LOCAL(GSData data) : base(data){}
		
		/// <summary>
		/// Each read creates a fresh GSEnumerable over the data list, and the lambda wraps every
		/// GSData element as a _LeaderboardEntry_FAME_LB_LOCAL row.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL> Data_FAME_LB_LOCAL{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_FAME_LB_LOCAL(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL> First_FAME_LB_LOCAL{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_FAME_LB_LOCAL(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL> Last_FAME_LB_LOCAL{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_FAME_LB_LOCAL(data); });}
		}
	}
	
	/// <summary>
	/// Gives the around-me reply the same Data, First and Last views as the data reply, so rows
	/// from either request are read the same way.
	/// </summary>
	public class AroundMeLeaderboardResponse_FAME_LB_LOCAL : AroundMeLeaderboardResponse
	{		
		public AroundMeLeaderboardResponse_FAME_LB_LOCAL(GSData data) : base(data){}
		
		public GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL> Data_FAME_LB_LOCAL{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_FAME_LB_LOCAL(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL> First_FAME_LB_LOCAL{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_FAME_LB_LOCAL(data); });}
		}
		public GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL> Last_FAME_LB_LOCAL{
		    get{return new GSEnumerable<_LeaderboardEntry_FAME_LB_LOCAL>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_FAME_LB_LOCAL(data); });}
		}
	}
	
}
