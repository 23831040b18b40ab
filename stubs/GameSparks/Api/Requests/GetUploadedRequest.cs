// Stands in for the backend SDK's GetUploadedRequest: the address of an uploaded file, by upload id.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class GetUploadedRequest : GSTypedRequest<GetUploadedRequest, GetUploadedResponse>
	{
		public GetUploadedRequest() : base("GetUploadedRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GetUploadedResponse(response);
		}

		public GetUploadedRequest SetUploadId(string uploadId) { request.AddString("uploadId", uploadId); return this; }
	}
}
