// Stand-in for Unity Cloud Analytics: events are printed to the console instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics {
	public static class UnityAnalytics {
		public static void StartSDK (string appId) {
			Console.WriteLine ("Analytics started: " + appId);
		}

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine ("Analytics event " + customEventName + ": " + string.Join (", ", eventData.Select (kv => kv.Key + "=" + kv.Value)));
		}
	}
}
