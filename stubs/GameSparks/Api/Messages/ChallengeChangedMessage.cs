// Stands in for the backend SDK's ChallengeChangedMessage: a challenge's state changed.
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class ChallengeChangedMessage : GSMessage
	{
		public static Action<ChallengeChangedMessage> Listener;

		static ChallengeChangedMessage()
		{
			handlers[".ChallengeChangedMessage"] = data => { if (Listener != null) { Listener(new ChallengeChangedMessage(data)); } };
		}

		public ChallengeChangedMessage(GSData data) : base(data) { }
	}
}
