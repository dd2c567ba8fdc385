using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game as the Player joins it: its scenes on the engine stand-in, a signed-in
/// player with an empty profile folder, and what the game prints.
/// </summary>
public class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string profiles = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid());

	static Play()
	{
		Scenes.Register();
	}

	public Play()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("EVVIVAN_PROFILES", profiles);
		EvvivanLogin.forceLogout = true;
		EvvivanLogin.nextPlayer = "tester";
		Console.SetOut(output);
	}

	public string Output { get { return output.ToString(); } }

	/// <summary>Loads a level at the end of one frame and runs the frame that starts it.</summary>
	public void Load(GameLevel level)
	{
		Application.LoadLevel((int)level);
		Engine.Run(0.04f);
	}

	/// <summary>Loads the first level, signs the player in with a saved level, then loads a level.</summary>
	public void Start(GameLevel level, int savedLevel = 0)
	{
		Load(GameLevel.Loading);
		Load(GameLevel.Login);
		Profile.SetInt("savedLevel", savedLevel);
		Load(level);
	}

	/// <summary>A new start with the saved profiles kept.</summary>
	public void Restart(GameLevel level)
	{
		Engine.Reset();
		EvvivanLogin.forceLogout = true;
		Load(GameLevel.Loading);
		Load(GameLevel.Login);
		Load(level);
	}

	/// <summary>Presses the level's Start button and runs until firing is on.</summary>
	public void StartRound()
	{
		ClickOn("Button - Start");
		Engine.Run(0.04f);
	}

	/// <summary>Level 4 has one pie: starts it and throws that pie.</summary>
	public void ThrowTheOnlyPie()
	{
		Start(GameLevel.Game, 3);
		StartRound();
		Engine.Click(512, 400);
		Engine.Run(0.04f);
	}

	public static EvvivanProfile Profile { get { return Evvivan.instance.profile; } }

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static int Count<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Length;
	}

	public static string Text(string name)
	{
		return ((GUIText)GameObject.Find(name).GetComponent(typeof(GUIText))).text;
	}

	/// <summary>Clicks the middle of a GUITexture, then runs the frame that a loaded level starts in.</summary>
	public static void ClickOn(string name)
	{
		GUITexture picture = GameObject.Find(name).guiTexture;
		Vector3 p = picture.transform.position;
		Engine.Click(p.x * Screen.width + picture.pixelInset.x + picture.pixelInset.width / 2, p.y * Screen.height + picture.pixelInset.y + picture.pixelInset.height / 2);
		Engine.Run(0.02f);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(profiles)) Directory.Delete(profiles, true);
	}
}
