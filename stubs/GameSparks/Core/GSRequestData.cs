// Stands in for the backend SDK's GSRequestData: the builder a request writes its attributes into.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSRequestData : GSData
	{
		public GSRequestData AddString(string key, string value) { data[key] = value; return this; }

		public GSRequestData AddNumber(string key, long value) { data[key] = value; return this; }

		public GSRequestData AddBoolean(string key, bool value) { data[key] = value; return this; }

		public GSRequestData AddStringList(string key, List<string> value) { data[key] = value != null ? new JArray(value) : null; return this; }

		public GSRequestData AddObject(string key, GSData value) { data[key] = value != null ? JObject.Parse(value.JSON) : null; return this; }
	}
}
