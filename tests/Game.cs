using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One start of the game through the example host, with what it prints kept for the test.
public sealed class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string prefs;
	public readonly Host host;

	// Host options; a new prefs file and seed 7 unless they are given.
	public Game(params string[] args)
	{
		Console.SetOut(output);
		List<string> all = new List<string>(args);
		if (!all.Contains("--prefs")) { all.AddRange(new[] { "--prefs", NewPrefs() }); }
		if (!all.Contains("--seed")) { all.AddRange(new[] { "--seed", "7" }); }
		prefs = all[all.IndexOf("--prefs") + 1];
		host = new Host(all.ToArray());
	}

	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prefs"); }

	// Runs the commands and returns what they printed.
	public string Do(string commands)
	{
		int start = output.GetStringBuilder().Length;
		host.Run(commands);
		return output.ToString().Substring(start);
	}

	public string Log { get { return output.ToString(); } }

	// From the start to the main menu of MainGame.
	public Game ToMenu()
	{
		Do("frames 200");
		return this;
	}

	// A live object by name or path; below the first name, inactive children are found too.
	public static GameObject Obj(string path)
	{
		int slash = path.IndexOf('/');
		if (slash < 0) { return Host.Find(path); }
		Transform child = Host.Find(path.Substring(0, slash)).transform.FindChild(path.Substring(slash + 1));
		Assert.NotNull(child);
		return child.gameObject;
	}

	public static T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }

	// Every start ends with no script having thrown.
	public void Dispose()
	{
		host.End();
		Console.SetOut(console);
		Assert.DoesNotContain(Log.Split('\n'), line => line.StartsWith("Error: "));
	}
}
