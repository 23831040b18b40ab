// Stands in for the backend SDK's ScriptMessage: a message sent by server script, with a code and data.
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class ScriptMessage : GSMessage
	{
		public static Action<ScriptMessage> Listener;

		static ScriptMessage()
		{
			handlers[".ScriptMessage"] = data => { if (Listener != null) { Listener(new ScriptMessage(data)); } };
		}

		public ScriptMessage(GSData data) : base(data) { }

		public string ExtCode { get { return response.GetString("extCode"); } }

		public GSData Data { get { return response.GetGSData("data"); } }
	}
}
