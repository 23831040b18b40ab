// Stands in for the backend SDK's GetUploadUrlResponse: the address to post the file to.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class GetUploadUrlResponse : GSTypedResponse
	{
		public GetUploadUrlResponse(GSData data) : base(data) { }

		public string Url { get { return response.GetString("url"); } }
	}
}
