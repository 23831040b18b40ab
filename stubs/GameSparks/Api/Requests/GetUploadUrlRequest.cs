// Stands in for the backend SDK's GetUploadUrlRequest: an address to post one file to.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class GetUploadUrlRequest : GSTypedRequest<GetUploadUrlRequest, GetUploadUrlResponse>
	{
		public GetUploadUrlRequest() : base("GetUploadUrlRequest") { }

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GetUploadUrlResponse(response);
		}
	}
}
