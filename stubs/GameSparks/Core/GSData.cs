// Stands in for the backend SDK's GSData: a JSON object with typed getters.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
	public class GSData
	{
		protected readonly JObject data;

		public GSData() : this(new JObject()) { }

		public GSData(JObject data)
		{
			this.data = data;
		}

		public string JSON { get { return data.ToString(Formatting.None); } }

		public bool ContainsKey(string key) { return data.ContainsKey(key); }

		public string GetString(string key)
		{
			JToken token = data[key];
			return token != null && token.Type == JTokenType.String ? (string)token : null;
		}

		public long? GetNumber(string key)
		{
			JToken token = data[key];
			return token != null && (token.Type == JTokenType.Integer || token.Type == JTokenType.Float) ? (long?)(token.Type == JTokenType.Integer ? (long)token : (long)(double)token) : null;
		}

		public long? GetLong(string key) { return GetNumber(key); }

		public int? GetInt(string key) { return (int?)GetNumber(key); }

		public GSData GetGSData(string key)
		{
			JObject obj = data[key] as JObject;
			return obj != null ? new GSData(obj) : null;
		}

		public List<GSData> GetGSDataList(string key)
		{
			JArray array = data[key] as JArray;
			if (array == null) { return null; }
			List<GSData> list = new List<GSData>();
			foreach (JToken item in array) { list.Add(item is JObject ? new GSData((JObject)item) : null); }
			return list;
		}

		public List<GSData> GetObjectList(string key) { return GetGSDataList(key); }

		public List<string> GetStringList(string key)
		{
			JArray array = data[key] as JArray;
			return array != null ? array.ToObject<List<string>>() : null;
		}
	}
}
