// Stands in for the backend SDK's message base: hands a pushed message to the listener of its type.
using System;
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public abstract class GSMessage
	{
		/// Message readers by "@class"; a script message with a generated class is found as ".ScriptMessage_" + extCode.
		protected static readonly Dictionary<string, Action<GSData>> handlers = new Dictionary<string, Action<GSData>>();

		protected GSData response;

		protected GSMessage(GSData data)
		{
			response = data;
		}

		public bool HasErrors { get { return response.ContainsKey("error"); } }

		internal static void Deliver(GSData data)
		{
			Action<GSData> handler;
			string type = data.GetString("@class");
			if (type == ".ScriptMessage" && handlers.TryGetValue(type + "_" + data.GetString("extCode"), out handler)) { handler(data); }
			else if (type != null && handlers.TryGetValue(type, out handler)) { handler(data); }
		}
	}
}
