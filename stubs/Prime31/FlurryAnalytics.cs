// Stand-in for the analytics plugin: prints each event with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		/// <summary>
		/// The key and the crash flag are ignored, and nothing is sent, only logged.
		/// </summary>
		public static void startSession(string apiKey, bool enableCrashReporting) { Debug.Log("Analytics session started"); }

		public static void logEvent(string eventName, bool isTimed) { Debug.Log("Analytics: " + eventName); }

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			Debug.Log("Analytics: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
