// Stands in for the backend SDK's AuthenticationResponse: the logged-in player's id.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class AuthenticationResponse : GSTypedResponse
	{
		public AuthenticationResponse(GSData data) : base(data) { }

		public string UserId { get { return response.GetString("userId"); } }
	}
}
