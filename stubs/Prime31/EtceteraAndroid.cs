// Stand-in for the native-dialog plugin: dialogs print a line; the host taps an alert's button.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		internal static readonly List<string> openAlertButtons = new List<string>();

		public static void ClickAlertButton(string button)
		{
			if (!openAlertButtons.Contains(button)) {
				Debug.Log("Alert: no open alert has a button " + button);
				return;
			}
			openAlertButtons.Clear();
			if (alertButtonClickedEvent != null) { alertButtonClickedEvent(button); }
		}
	}

	public static class EtceteraAndroid
	{
		public static void showAlert(string title, string message, string positiveButton) { showAlert(title, message, positiveButton, string.Empty); }

		/// <summary>
		/// Unlike the plugin, which shows a native dialog, this only logs and records the buttons;
		/// the click event fires only when ClickAlertButton names one of them.
		/// </summary>
		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			EtceteraAndroidManager.openAlertButtons.Clear();
			EtceteraAndroidManager.openAlertButtons.Add(positiveButton);
			if (negativeButton.Length > 0) { EtceteraAndroidManager.openAlertButtons.Add(negativeButton); }
			Debug.Log("Alert \"" + title + "\": " + message + " [" + positiveButton + "]" + (negativeButton.Length > 0 ? " [" + negativeButton + "]" : string.Empty));
		}

		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
		{
			Debug.Log("Review asked: " + title);
		}

		public static void openReviewPageInPlayStore(bool isAmazonAppStore) { Debug.Log("Store review page opened"); }
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null) { Debug.Log(obj); return; }
			foreach (object item in items) { Debug.Log(item); }
		}
	}
}
