// Stand-in for the plugins' native side: answers come back on a later frame, as the plugins' messages do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class StubDispatcher : MonoBehaviour
	{
		static StubDispatcher instance;
		readonly List<Action> queue = new List<Action>();

		public static void Post(Action answer)
		{
			if (instance == null) {
				GameObject go = new GameObject("PluginStandIns");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<StubDispatcher>();
			}
			instance.queue.Add(answer);
		}

		void Update()
		{
			Action[] answers = queue.ToArray();
			queue.Clear();
			foreach (Action answer in answers) { answer(); }
		}
	}
}
