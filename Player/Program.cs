using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Builds the levels, loads the first, then runs frames from
/// typed commands, one a line, until the input ends.
/// </summary>
public static class Program
{
	const string Usage = "commands: wait S | key K | click X Y | hit A B | login NAME | look";

	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel((int)GameLevel.Loading);
		Engine.Run(0.02f);
		Console.WriteLine(Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				Command(words);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				Console.WriteLine(Usage);
			}
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Command(string[] words)
	{
		switch (words[0])
		{
			case "wait": Engine.Run(Number(words[1])); break;
			case "key": Engine.Key(words[1]); break;
			case "click": Engine.Click(Number(words[1]), Number(words[2])); break;
			case "hit": Engine.Hit(words[1], words[2]); break;
			case "login": EvvivanLogin.nextPlayer = words[1]; break;
			case "look": Engine.Look(); break;
			default: Console.WriteLine(Usage); break;
		}
	}
}
