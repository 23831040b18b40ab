// Stands in for the backend SDK's GetUploadedResponse: the address an uploaded file is read from.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class GetUploadedResponse : GSTypedResponse
	{
		public GetUploadedResponse(GSData data) : base(data) { }

		public string Url { get { return response.GetString("url"); } }
	}
}
