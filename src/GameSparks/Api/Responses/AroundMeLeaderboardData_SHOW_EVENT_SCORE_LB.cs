/*
 * Gives typed access to replies for the SHOW_EVENT_SCORE_LB leaderboard.
 * LeaderboardDataRequest_SHOW_EVENT_SCORE_LB and AroundMeLeaderboardRequest_SHOW_EVENT_SCORE_LB
 * build these response types in BuildResponse. Their list properties map each object under "data",
 * "first" or "last" to a _LeaderboardEntry_SHOW_EVENT_SCORE_LB. Each entry reads SCORE1 and SCORE2
 * from its own data on every access.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses
{

	/// <summary>
	/// Adds the two score columns to the base entry; renaming a key here breaks the lookup silently
	/// rather than at compile time.
	/// </summary>
	public class _LeaderboardEntry_SHOW_EVENT_SCORE_LB : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_SHOW_EVENT_SCORE_LB (GSData data) : base(data){}
		/// <summary>
		/// The nullable return type means a missing or non-numeric field can surface as no value.
		/// </summary>
		public long? SCORE1{
			get{return response.GetNumber("SCORE1");}
		}
		public long? SCORE2{
			get{return response.GetNumber("SCORE2");}
		}
	}

	///<summary>
	///The response after sending a LeaderboardDataRequest
	///</summary>
	public class LeaderboardDataResponse_SHOW_EVENT_SCORE_LB : LeaderboardDataResponse
	{		
		public LeaderboardDataResponse_SHOW_EVENT_SCORE_LB (GSData data) : base(data){}
		/// <summary>
		/// Wraps the "data" list anew on each get, with the lambda turning every element into a
		/// typed entry.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB> Data_SHOW_EVENT_SCORE_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB(data);}); }
		}
		/// <summary>
		/// Same mapping applied to the "first" list.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB> First_SHOW_EVENT_SCORE_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB> Last_SHOW_EVENT_SCORE_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB(data);}); }
		}
	}

	///<summary>
	///The response after sending a AroundMeLeaderboardRequest
	///</summary>
	public class AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB : AroundMeLeaderboardResponse
	{		
		public AroundMeLeaderboardResponse_SHOW_EVENT_SCORE_LB (GSData data) : base(data){}
		/// <summary>
		/// Mirrors the LeaderboardDataResponse variant so both request types yield identical entry
		/// objects.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB> Data_SHOW_EVENT_SCORE_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB> First_SHOW_EVENT_SCORE_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB> Last_SHOW_EVENT_SCORE_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_SCORE_LB>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_SCORE_LB(data);}); }
		}
	}



}
