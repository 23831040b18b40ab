/*
 * Its static constructor registers a handler for CLAN_WAR_EVENT script messages that wraps the
 * incoming data and passes it to Listener when one is set.
 */
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages{
	public class ScriptMessage_CLAN_WAR_EVENT : ScriptMessage
	{
		public new static Action<ScriptMessage_CLAN_WAR_EVENT> Listener;

		static ScriptMessage_CLAN_WAR_EVENT()
		{
			handlers[".ScriptMessage_CLAN_WAR_EVENT"] = data => { if (Listener != null) { Listener(new ScriptMessage_CLAN_WAR_EVENT(data)); } };
		}

		public ScriptMessage_CLAN_WAR_EVENT(GSData data) : base(data){}
	}
}
