// Stands in for the backend SDK's typed request base: sends its attributes to the server stand-in.
using System;

namespace GameSparks.Core
{
	public abstract class GSTypedRequest<T, K> where K : GSTypedResponse
	{
		protected GSRequestData request = new GSRequestData();

		private readonly string requestType;

		protected GSTypedRequest(string requestType)
		{
			this.requestType = requestType;
		}

		protected abstract GSTypedResponse BuildResponse(GSObject response);

		public void Send(Action<K> callback)
		{
			GSServer.Send(requestType, request, response =>
			{
				K typed = (K)BuildResponse(response);
				if (callback != null) { callback(typed); }
			});
		}
	}
}
