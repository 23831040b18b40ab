// Stands in for the backend SDK's UploadCompleteMessage: a posted file is stored under its upload id.
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class UploadCompleteMessage : GSMessage
	{
		public static Action<UploadCompleteMessage> Listener;

		static UploadCompleteMessage()
		{
			handlers[".UploadCompleteMessage"] = data => { if (Listener != null) { Listener(new UploadCompleteMessage(data)); } };
		}

		public UploadCompleteMessage(GSData data) : base(data) { }

		public string UploadId { get { return response.GetString("uploadId"); } }

		public _UploadData UploadData
		{
			get
			{
				GSData data = response.GetGSData("uploadData");
				return data != null ? new _UploadData(data) : null;
			}
		}

		public class _UploadData
		{
			private readonly GSData data;

			public _UploadData(GSData data)
			{
				this.data = data;
			}

			public string FileName { get { return data.GetString("fileName"); } }
		}
	}
}
