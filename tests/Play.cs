using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the host as the start does, with its own save file per test.</summary>
static class Play
{
	public static List<string> Out = new List<string>();

	/// <summary>A new, empty save file (and coupon store) for this test.</summary>
	public static void NewSave()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("PREFS_FILE", Path.Combine(dir, "prefs.json"));
		Environment.SetEnvironmentVariable("APP42_STORE", Path.Combine(dir, "store.json"));
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Engine.Reset();
	}

	/// <summary>A save past the tutorial, holding the given values.</summary>
	public static void Saved(params object[] pairs)
	{
		NewSave();
		ObscuredPrefs.SetBool("TUTORIAL", true);
		for(int i = 0; i < pairs.Length; i += 2)
		{
			string key = (string)pairs[i];
			object v = pairs[i + 1];
			if(v is int) ObscuredPrefs.SetInt(key, (int)v);
			else if(v is float) ObscuredPrefs.SetFloat(key, (float)v);
			else if(v is bool) ObscuredPrefs.SetBool(key, (bool)v);
			else ObscuredPrefs.SetString(key, (string)v);
		}
	}

	public static void Start(string scene, Action setup = null)
	{
		Out.Clear();
		Engine.Output = Out.Add;
		Host.Start(scene, setup);
	}

	public static void Do(params string[] commands)
	{
		foreach(string c in commands) Host.Do(c);
		Assert.Empty(Engine.errors);
	}

	public static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>The last line the host printed for a label, or null.</summary>
	public static string Shown(string label)
	{
		string line = Out.LastOrDefault(l => l.StartsWith(label + ": "));
		return line == null ? null : line.Substring(label.Length + 2);
	}
}
