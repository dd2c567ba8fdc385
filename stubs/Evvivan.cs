// Stand-in for the sign-in and profile service: players sign in by name, their profile (whole
// numbers by key, achievements among them) is kept in a file per player in the folder named by
// EVVIVAN_PROFILES (default "profiles").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class EvvivanProfile
{
	public string name;
	internal readonly Dictionary<string, int> values = new Dictionary<string, int>();

	public int GetInt(string key, int defaultValue)
	{
		int value;
		return values.TryGetValue(key, out value) ? value : defaultValue;
	}

	public void SetInt(string key, int value) { values[key] = value; }

	public int AddToInt(string key, int amount)
	{
		SetInt(key, GetInt(key, 0) + amount);
		return values[key];
	}
}

public class Evvivan
{
	static readonly Evvivan service = new Evvivan();
	public static Evvivan instance { get { return service; } }

	/// <summary>The signed-in player's profile; null while nobody is signed in.</summary>
	public EvvivanProfile profile;

	public bool isWebPlayer { get { return Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer; } }

	static string FileOf(string player)
	{
		return Path.Combine(Environment.GetEnvironmentVariable("EVVIVAN_PROFILES") ?? "profiles", player + ".txt");
	}

	public void SaveProfile()
	{
		string file = FileOf(profile.name);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllLines(file, profile.values.Select(v => v.Key + "=" + v.Value));
	}

	public void NewGameWithoutYield() { Debug.Log("Evvivan: new game for " + profile.name); }

	internal void SignIn(string player)
	{
		profile = new EvvivanProfile { name = player };
		if (File.Exists(FileOf(player)))
			foreach (string[] line in File.ReadAllLines(FileOf(player)).Select(l => l.Split('=')))
				profile.SetInt(line[0], int.Parse(line[1]));
		Debug.Log("Evvivan: signed in " + player);
	}
}

public class EvvivanAchievements
{
	static readonly EvvivanAchievements service = new EvvivanAchievements();
	public static EvvivanAchievements instance { get { return service; } }

	/// <summary>Records an achievement for the signed-in player, once.</summary>
	public void Did(int id)
	{
		EvvivanProfile profile = Evvivan.instance.profile;
		if (profile.GetInt("achievement" + id, 0) == 1) return;
		profile.SetInt("achievement" + id, 1);
		Debug.Log("Evvivan: achievement " + id + " for " + profile.name);
	}
}

/// <summary>The sign-in screen: signs out when forced, then signs in the player the host named last.</summary>
public class EvvivanLogin : MonoBehaviour
{
	public static bool forceLogout;
	public static string nextPlayer = "guest";

	void Start()
	{
		if (forceLogout)
		{
			forceLogout = false;
			Evvivan.instance.profile = null;
		}
		if (Evvivan.instance.profile == null)
			Evvivan.instance.SignIn(nextPlayer);
	}
}
