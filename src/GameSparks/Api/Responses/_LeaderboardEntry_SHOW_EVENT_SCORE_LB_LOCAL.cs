/*
 * Typed entry for SHOW_EVENT_SCORE_LB_LOCAL rows, reading two nullable numeric scores and a
 * COUNTRY string from the wrapped data on each property get.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Responses
{

	public class _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL : LeaderboardDataResponse._LeaderboardData
	{
		public _LeaderboardEntry_SHOW_EVENT_SCORE_LB_LOCAL (GSData data) : base(data){}
		public long? SCORE1{
			get{return response.GetNumber("SCORE1");}
		}
		public long? SCORE2{
			get{return response.GetNumber("SCORE2");}
		}
		public string COUNTRY{
			get{return response.GetString("COUNTRY");}
		}
	}

}
