// Stands in for the backend SDK's ChallengeExpiredMessage: a challenge reached its end.
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class ChallengeExpiredMessage : GSMessage
	{
		public static Action<ChallengeExpiredMessage> Listener;

		static ChallengeExpiredMessage()
		{
			handlers[".ChallengeExpiredMessage"] = data => { if (Listener != null) { Listener(new ChallengeExpiredMessage(data)); } };
		}

		public ChallengeExpiredMessage(GSData data) : base(data) { }
	}
}
