/*
 * Gives raw TEST_LEADERBOARD replies typed access to each entry's SCORE value. Each list property
 * of the response wraps the data, first or last object list in a new GSEnumerable, with a lambda
 * that turns each item into the entry type.
 */
using GameSparks.Core;
namespace GameSparks.Api.Responses{
	public class _LeaderboardEntry_TEST_LEADERBOARD : LeaderboardDataResponse._LeaderboardData{
		public _LeaderboardEntry_TEST_LEADERBOARD(GSData data) : base(data){}
		public long? SCORE{
			// Reads SCORE from the entry's data through GetNumber on every access.
			get{return response.GetNumber("SCORE");}
		}
	}

	public class LeaderboardDataResponse_TEST_LEADERBOARD : LeaderboardDataResponse{
		public LeaderboardDataResponse_TEST_LEADERBOARD(GSData data) : base(data){}
		/// <summary>
		/// A new sequence is built on every get; the three properties differ only in which list key
		/// they read: data, first or last.
		/// </summary>
		public GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD> Data_TEST_LEADERBOARD{
			get { return new GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD>(response.GetObjectList("data"), (data) => {return new _LeaderboardEntry_TEST_LEADERBOARD(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD> First_TEST_LEADERBOARD{
			get { return new GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD>(response.GetObjectList("first"), (data) => {return new _LeaderboardEntry_TEST_LEADERBOARD(data);}); }
		}
		public GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD> Last_TEST_LEADERBOARD{
			get { return new GSEnumerable<_LeaderboardEntry_TEST_LEADERBOARD>(response.GetObjectList("last"), (data) => {return new _LeaderboardEntry_TEST_LEADERBOARD(data);}); }
		}
	}

}
