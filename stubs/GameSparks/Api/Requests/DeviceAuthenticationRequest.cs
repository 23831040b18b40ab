// Stands in for the backend SDK's DeviceAuthenticationRequest: logs the player in by device id.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
	{
		public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new AuthenticationResponse(response);
		}

		public DeviceAuthenticationRequest SetDeviceId(string deviceId) { request.AddString("deviceId", deviceId); return this; }
	}
}
