// Stands in for the backend SDK's GSObject: the GSData that an answer arrives as.
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSObject : GSData
	{
		public GSObject(JObject data) : base(data) { }
	}
}
