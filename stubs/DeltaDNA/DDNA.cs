// Stands in for the deltaDNA analytics SDK's DDNA: no engagement service is reachable, so each request
// is answered on a later frame with an empty response and the request error set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeltaDNA
{
    public class DDNA
    {
        public static DDNA Instance { get; } = new DDNA();

        public void RequestEngagement(Engagement engagement, Action<Dictionary<string, object>, bool> callback)
        {
            EngineLoop.Post(() => callback(new Dictionary<string, object>(), true));
        }
    }
}
