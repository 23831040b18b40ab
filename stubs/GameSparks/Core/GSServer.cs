// Stands in for the backend server: an in-process answerer. The host or a test sets a handler per event
// key or request type; a handler gets the request and returns the answer as JSON text (scriptData or
// error). With no handler the answer is an error, as from an unreachable server. Answers and pushed
// messages are delivered by the player loop on a later frame, never inside Send.
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks.Core
{
	public static class GSServer
	{
		private static readonly Dictionary<string, Func<GSData, string>> handlers = new Dictionary<string, Func<GSData, string>>();

		public static void On(string eventKeyOrRequestType, Func<GSData, string> handler)
		{
			handlers[eventKeyOrRequestType] = handler;
		}

		public static void Reset()
		{
			handlers.Clear();
		}

		public static void Send(string requestType, GSData request, Action<GSObject> callback)
		{
			Func<GSData, string> handler;
			string answer = handlers.TryGetValue(request.GetString("eventKey") ?? requestType, out handler)
				? handler(request)
				: "{\"error\":{\"error\":\"timeout\"}}";
			GSObject response = new GSObject(JObject.Parse(answer));
			EngineLoop.Post(() => callback(response));
		}

		/// A message the server pushes, as JSON text with its "@class" (and "extCode" for script messages).
		public static void Push(string message)
		{
			GSData data = new GSData(JObject.Parse(message));
			EngineLoop.Post(() => GSMessage.Deliver(data));
		}
	}
}
