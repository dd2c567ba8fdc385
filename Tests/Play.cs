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

	/// <summary>Signs the player in through the sign-in screen, then loads a level.</summary>
	public void Start(GameLevel level)
	{
		Load(GameLevel.Login);
		Load(level);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (Directory.Exists(profiles)) Directory.Delete(profiles, true);
	}
}
