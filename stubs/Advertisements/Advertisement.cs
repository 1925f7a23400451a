// Stand-in for the ad service: always ready; a shown ad prints a line and reports its result.
using System;
using Prime31;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// What the next ad reports; a test may set another result.
		public static ShowResult testOnlyNextResult = ShowResult.Finished;

		public static bool isReady() { return true; }

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = testOnlyNextResult;
			testOnlyNextResult = ShowResult.Finished;
			Debug.Log("Ad shown");
			if (options != null && options.resultCallback != null) {
				StubDispatcher.Post(() => options.resultCallback(result));
			}
		}
	}
}
