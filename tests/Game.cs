using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the scene as the start does and runs lines through its per-line step.</summary>
static class Game {
	public static void Start (RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		Console.SetError (TextWriter.Null);
		CommandLoop.Start (platform);
	}

	/// <summary>What the stand-in printed while the line ran.</summary>
	public static string Run (string line) {
		TextWriter stdout = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			CommandLoop.Step (line);
		} finally {
			Console.SetOut (stdout);
		}
		return printed.ToString ();
	}

	public static T Get<T> (string name) where T : Component {
		return Engine.Find (name).GetComponent<T> ();
	}

	/// <summary>The simulated time of the first printed line that ends with what.</summary>
	public static float At (string printed, string what) {
		foreach (string line in printed.Split ('\n')) {
			if (line.EndsWith (what)) {
				return float.Parse (line.Substring (0, line.IndexOf ("s ")), CultureInfo.InvariantCulture);
			}
		}
		throw new Xunit.Sdk.XunitException ("Not printed: " + what + "\n" + printed);
	}
}
