// Stands in for the backend SDK's GetMyTeamsRequest: the teams the player belongs to.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class GetMyTeamsRequest : GSTypedRequest<GetMyTeamsRequest, GetMyTeamsResponse>
	{
		public GetMyTeamsRequest() : base("GetMyTeamsRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GetMyTeamsResponse(response);
		}
	}
}
