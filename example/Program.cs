// The start: Unity is the host that loads the scene and calls the components; this program does the host's
// part. It runs the scene as an Android device, 60 frames per second of virtual time, driven by commands read
// one a line from standard input (see README.md). PlayerPrefs are kept in a file between starts.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "xrunner.prefs";
		Scene.Build();
		// The launch: half a second for the menu to slide in and the server time to arrive.
		EngineHost.Run(0.5f);
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			switch (word[0])
			{
				case "wait": EngineHost.Run(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
				case "key": EngineHost.KeyDown(Enum.Parse<KeyCode>(word[1], true)); EngineHost.Frame(); break;
				case "touch":
					EngineHost.Touch(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture));
					EngineHost.Frame();
					break;
				case "call":
					// Purchases are the billing service's to report, and its stand-in never pays.
					if (word[2] == "BuyCoin" || word[2] == "TestBuyCoin")
					{
						Console.WriteLine("refused: purchases are reported only by the billing service, which never pays here");
						break;
					}
					if (!EngineHost.Call(word[1], word[2], word[3..])) Console.WriteLine("no object " + word[1]);
					EngineHost.Frame();
					break;
				case "screen": Console.Write(Scene.Screen()); break;
				case "quit": PlayerPrefs.Save(); return;
				default: Console.WriteLine("commands: wait SECONDS, key NAME, touch X Y, call OBJECT METHOD [ARG...], screen, quit"); break;
			}
		}
		PlayerPrefs.Save();
	}
}
