// Stand-in for the social plugin: login opens a session, a dialog prints its options and reports completion.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> shareDialogFailedEvent;
		public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
		public static event Action<P31Error> graphRequestFailedEvent;

		internal static void SessionOpened() { if (sessionOpenedEvent != null) { sessionOpenedEvent(); } }
		internal static void DialogCompleted(string url) { if (dialogCompletedWithUrlEvent != null) { dialogCompletedWithUrlEvent(url); } }
	}

	public static class FacebookAndroid
	{
		static bool sessionValid;

		public static void init(bool printDebugOutput) { }

		public static bool isSessionValid() { return sessionValid; }

		/// <summary>
		/// Login always succeeds here with no user step and marks the session valid at once,
		/// whereas the plugin's login can fail and raise loginFailedEvent.
		/// </summary>
		public static void login()
		{
			Debug.Log("Social: login");
			sessionValid = true;
			StubDispatcher.Post(FacebookManager.SessionOpened);
		}

		public static void logout() { sessionValid = false; }

		public static void showDialog(string dialogType, Dictionary<string, string> options)
		{
			Debug.Log("Social dialog " + dialogType + ": " + string.Join(" | ", options.Select(p => p.Key + "=" + p.Value)));
			StubDispatcher.Post(() => FacebookManager.DialogCompleted(dialogType));
		}
	}
}
