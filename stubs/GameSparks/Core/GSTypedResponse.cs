// Stands in for the backend SDK's typed response base: errors and script data of an answer.
namespace GameSparks.Core
{
	public abstract class GSTypedResponse
	{
		protected GSData response;

		protected GSTypedResponse(GSData response)
		{
			this.response = response;
		}

		public bool HasErrors { get { return response.ContainsKey("error"); } }

		public GSData Errors { get { return response.GetGSData("error"); } }

		public GSData ScriptData { get { return response.GetGSData("scriptData"); } }
	}
}
