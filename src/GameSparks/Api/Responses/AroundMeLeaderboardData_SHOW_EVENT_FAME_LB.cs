/*
 * Gives typed access to replies for the SHOW_EVENT_FAME_LB leaderboard. The matching request
 * classes' BuildResponse passes the raw reply to one of the two response types here. Their
 * properties turn each object in the reply's "data", "first" or "last" list into a
 * _LeaderboardEntry_SHOW_EVENT_FAME_LB. Each entry then reads its board-specific columns from the
 * wrapped data on every get.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses
{

	/// <summary>
	/// Extends the shared leaderboard entry with this board's two numeric columns; the key strings
	/// must match the column names the server sends.
	/// </summary>
	public class _LeaderboardEntry_SHOW_EVENT_FAME_LB : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_SHOW_EVENT_FAME_LB (GSData data) : base(data){}
		/// <summary>
		/// Nullable long, so callers must be ready for no value under this key.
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
	public class LeaderboardDataResponse_SHOW_EVENT_FAME_LB : LeaderboardDataResponse
	{		
		public LeaderboardDataResponse_SHOW_EVENT_FAME_LB (GSData data) : base(data){}
		/// <summary>
		/// Every get builds a new GSEnumerable over the "data" list, wrapping each element with the
		/// lambda; keep the result in a local rather than reading the property inside a loop.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB> Data_SHOW_EVENT_FAME_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_FAME_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB> First_SHOW_EVENT_FAME_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_FAME_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB> Last_SHOW_EVENT_FAME_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_FAME_LB(data);}); }
		}
	}

	///<summary>
	///The response after sending a AroundMeLeaderboardRequest
	///</summary>
	public class AroundMeLeaderboardResponse_SHOW_EVENT_FAME_LB : AroundMeLeaderboardResponse
	{		
		public AroundMeLeaderboardResponse_SHOW_EVENT_FAME_LB (GSData data) : base(data){}
		/// <summary>
		/// Applies the same mapping as the LeaderboardDataResponse variant above, reading the same
		/// three keys from an around-me reply.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB> Data_SHOW_EVENT_FAME_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB>(response.GetObjectList("data"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_FAME_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB> First_SHOW_EVENT_FAME_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB>(response.GetObjectList("first"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_FAME_LB(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB> Last_SHOW_EVENT_FAME_LB{
			get { return new GSEnumerable<_LeaderboardEntry_SHOW_EVENT_FAME_LB>(response.GetObjectList("last"), (data) => { return new _LeaderboardEntry_SHOW_EVENT_FAME_LB(data);}); }
		}
	}



}
