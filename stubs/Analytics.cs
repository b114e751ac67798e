// Stand-in for Unity Cloud Analytics: events are printed (Host.Print: the console and Host.Log) instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics {
	public static class UnityAnalytics {
		public static void StartSDK (string appId) {
			Host.Print ("Analytics started: " + appId);
		}

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData) {
			Host.Print ("Analytics event " + customEventName + ": " + string.Join (", ", eventData.Select (kv => kv.Key + "=" + kv.Value)));
		}
	}
}
