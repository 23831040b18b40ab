// Stands in for the backend SDK's GetMyTeamsResponse: teams with their id, name and members.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class GetMyTeamsResponse : GSTypedResponse
	{
		public GetMyTeamsResponse(GSData data) : base(data) { }

		public GSEnumerable<_Team> Teams { get { return new GSEnumerable<_Team>(response.GetObjectList("teams"), data => new _Team(data)); } }

		public class _Team : GSTypedResponse
		{
			public _Team(GSData data) : base(data) { }

			public string TeamId { get { return response.GetString("teamId"); } }

			public string TeamName { get { return response.GetString("teamName"); } }

			public GSEnumerable<_Player> Members { get { return new GSEnumerable<_Player>(response.GetObjectList("members"), data => new _Player(data)); } }
		}

		public class _Player : GSTypedResponse
		{
			public _Player(GSData data) : base(data) { }

			public string Id { get { return response.GetString("id"); } }
		}
	}
}
