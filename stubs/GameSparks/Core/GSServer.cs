// Stands in for the backend server: an in-process answerer. The host or a test sets a handler per event
// key or request type; a handler gets the request and returns the answer as JSON text (scriptData or
// error). With no handler the answer is an error, as from an unreachable server. Answers and pushed
// messages are delivered by the player loop on a later frame, never inside Send.
// Uploaded files are kept here in memory, by upload id and by the name each was posted under: an
// upload url is answered without a handler (a handler set for it is used instead), a file posted to it
// is stored under the url's last part as its upload id and reported by an UploadCompleteMessage, and
// GetUploadedRequest answers the address to read it back from.
// The server's clock runs with this machine's UTC clock; a test moves it on (AdvanceClock).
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

		private const string UPLOAD_URL = "http://localhost/upload/";
		private const string UPLOADED_URL = "http://localhost/uploaded/";

		private static readonly Dictionary<string, KeyValuePair<string, byte[]>> uploads = new Dictionary<string, KeyValuePair<string, byte[]>>();
		private static readonly Dictionary<string, string> uploadIdsByName = new Dictionary<string, string>();

		private static readonly Dictionary<string, Func<GSData, string>> fileRequests = new Dictionary<string, Func<GSData, string>>
		{
			{ "GetUploadUrlRequest", request => new JObject { { "url", UPLOAD_URL + Guid.NewGuid().ToString("N") } }.ToString() },
			{ "GetUploadedRequest", request =>
				{
					string uploadId = request.GetString("uploadId");
					return uploadId != null && uploads.ContainsKey(uploadId)
						? new JObject { { "url", UPLOADED_URL + uploadId } }.ToString()
						: "{\"error\":{\"uploadId\":\"NOT_FOUND\"}}";
				} },
		};

		private static TimeSpan clockOffset;

		/// The server's time (UTC).
		public static DateTime Now { get { return DateTime.UtcNow + clockOffset; } }

		public static void AdvanceClock(TimeSpan time)
		{
			clockOffset += time;
		}

		public static void On(string eventKeyOrRequestType, Func<GSData, string> handler)
		{
			handlers[eventKeyOrRequestType] = handler;
		}

		public static void Reset()
		{
			handlers.Clear();
			uploads.Clear();
			uploadIdsByName.Clear();
			clockOffset = TimeSpan.Zero;
		}

		public static void Send(string requestType, GSData request, Action<GSObject> callback)
		{
			Func<GSData, string> handler;
			string key = request.GetString("eventKey") ?? requestType;
			string answer = handlers.TryGetValue(key, out handler) || fileRequests.TryGetValue(key, out handler)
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

		/// The post of a file to an upload url: stored, then reported to the listeners on a later frame.
		public static void PostFile(string url, string fileName, byte[] bytes)
		{
			string uploadId = url.Substring(url.LastIndexOf('/') + 1);
			uploads[uploadId] = new KeyValuePair<string, byte[]>(fileName, bytes);
			uploadIdsByName[fileName] = uploadId;
			Push(new JObject { { "@class", ".UploadCompleteMessage" }, { "uploadId", uploadId }, { "uploadData", new JObject { { "fileName", fileName } } } }.ToString());
		}

		/// The read of an uploaded file's address: its bytes, or null for an address that holds none.
		public static byte[] GetFile(string url)
		{
			KeyValuePair<string, byte[]> upload;
			return url != null && url.StartsWith(UPLOADED_URL) && uploads.TryGetValue(url.Substring(UPLOADED_URL.Length), out upload) ? upload.Value : null;
		}

		/// The upload id of the last file posted under a name, or null; for handlers of the game's events.
		public static string FindUpload(string fileName)
		{
			string uploadId;
			return fileName != null && uploadIdsByName.TryGetValue(fileName, out uploadId) ? uploadId : null;
		}
	}
}
