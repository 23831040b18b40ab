// Stands in for the deltaDNA analytics SDK's DDNA: no engagement service is reachable, so each request
// is answered on a later frame with an empty response and the request error set, unless the host or a
// test has set the answer of the request's decision point (engagements).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeltaDNA
{
    public class DDNA
    {
        public static DDNA Instance { get; } = new DDNA();

        public readonly Dictionary<string, Dictionary<string, object>> engagements = new Dictionary<string, Dictionary<string, object>>();

        public void RequestEngagement(Engagement engagement, Action<Dictionary<string, object>, bool> callback)
        {
            Dictionary<string, object> answer;
            if (engagements.TryGetValue(engagement.DecisionPoint, out answer))
                EngineLoop.Post(() => callback(answer, false));
            else
                EngineLoop.Post(() => callback(new Dictionary<string, object>(), true));
        }
    }
}
