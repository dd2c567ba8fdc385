/*
 * Drives whole levels through the engine from the Loading level onward, covering the logo
 * sequence, the web-page restriction, the hardware notice, sign-in, the title buttons, switching
 * players and music. Tests load or start levels through Play's helpers and advance time with
 * Engine.Run. They read results from the loaded level index, the GUI draw list, text and texture
 * names and the console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Logos, sign-in and loading, title, credits, music.</summary>
public class FlowTests : Play
{
	[Fact]
	public void LogosFadeOneAfterTheOtherThenTheSignInScreenComes()
	{
		Load(GameLevel.Loading);
		SceneLogos logos = Find<SceneLogos>();
		Engine.Run(2.5f);
		// By 2.5 s the partner logo has fully faded while the first logo is at half; by 6 s the
		// first is switched off, the sign-in level has loaded and Global has survived the load.
		Assert.True(logos.logoPartner.color.a <= 0);
		Assert.Equal(0.5f, logos.logoFlashbang.color.a);
		Engine.Run(3.5f);
		Assert.False(logos.logoFlashbang.enabled);
		Assert.Equal((int)GameLevel.Login, Application.loadedLevel);
		Assert.True(Global.instance);
	}

	[Fact]
	public void AShutokuWebBuildGoesOnOnlyFromOneOfItsPages()
	{
		Load(GameLevel.Loading);
		Global.instance.build = EnumBuildTarget.Shutoku;
		Find<SceneLogos>().validUrls = new string[] { "pies.example" };
		Engine.Run(7);
		// Without a page address the restricted build stays on the Loading level even after 7 s;
		// with UNITY_URL set to a listed host it moves on.
		Assert.Equal((int)GameLevel.Loading, Application.loadedLevel);

		Environment.SetEnvironmentVariable("UNITY_URL", "http://pies.example/play");
		try
		{
			Load(GameLevel.Loading);
			Global.instance.build = EnumBuildTarget.Shutoku;
			Find<SceneLogos>().validUrls = new string[] { "pies.example" };
			Engine.Run(7);
			Assert.Equal((int)GameLevel.Login, Application.loadedLevel);
		}
		finally
		{
			// Clears the variable even when an assertion fails, so later tests never see it.
			Environment.SetEnvironmentVariable("UNITY_URL", null);
		}
	}

	[Fact]
	public void TheHardwareNoticeDrawsOnlyWhenShowIsOne()
	{
		Load(GameLevel.Loading);
		Assert.Empty(Engine.drawn);
		Find<SceneLogos>().show = 1;
		Engine.Run(0.02f);
		// 387 and 309 are what Helpers.RectCentered gives for a 250 by 150 window on a 1024 by 768
		// screen.
		Assert.Equal("window \"System Requirements Not Met\" [387, 309, 250, 150]", Engine.drawn[0]);
		Assert.Equal(3, Engine.drawn.Count);
	}

	[Fact]
	public void SignInThenTheLoadingScreenLeadsToTheTitleAfterTwoSeconds()
	{
		Load(GameLevel.Loading);
		Load(GameLevel.Login);
		Assert.Equal("tester", Profile.name);
		// The sign-in level holds for about two seconds: still there at 1.9 s, on the title by 2.1
		// s.
		Engine.Run(1.9f);
		Assert.Equal((int)GameLevel.Login, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal((int)GameLevel.Title, Application.loadedLevel);
		Assert.Contains("label \"Logged in as tester\" [0, 700, 200, 25]", Engine.drawn);
	}

	[Fact]
	public void PlayClearsTheSavedLevelAndStartsLevelOne()
	{
		Start(GameLevel.Title, 5);
		ClickOn("Button - Play");
		Assert.Equal((int)GameLevel.Game, Application.loadedLevel);
		Assert.Equal(0, Profile.GetInt("savedLevel", -1));
		Assert.Equal("(Level 1)", Text("GUI - Level Details"));
		Assert.Contains("Evvivan: new game for tester", Output);
	}

	[Fact]
	public void ContinueIsDisabledWithNothingSavedAndResumesTheSavedLevelAfterARestart()
	{
		Start(GameLevel.Title);
		Assert.Equal("disabled", GameObject.Find("Button - Continue").guiTexture.texture.name);
		ClickOn("Button - Continue");
		Assert.Equal((int)GameLevel.Title, Application.loadedLevel);

		// savedLevel is a zero-based index: saving 3 makes Continue resume at Level 4, the
		// single-pie level.
		Profile.SetInt("savedLevel", 3);
		Evvivan.instance.SaveProfile();
		Restart(GameLevel.Title);
		ClickOn("Button - Continue");
		Assert.Equal("(Level 4)", Text("GUI - Level Details"));
		Assert.Equal("Single Shot Pie", Text("GUI - Level Name"));
		Assert.Equal("1", Text("Intro - Pies"));
	}

	[Fact]
	public void CreditsAndBack()
	{
		Start(GameLevel.Title);
		ClickOn("Button - Credits");
		Assert.Equal((int)GameLevel.Credits, Application.loadedLevel);
		ClickOn("Button - Back");
		Assert.Equal((int)GameLevel.Title, Application.loadedLevel);
	}

	[Fact]
	public void ChangeUserSignsOutAndInTheNamedPlayerWithTheirProgress()
	{
		Start(GameLevel.Title, 2);
		Evvivan.instance.SaveProfile();
		EvvivanLogin.nextPlayer = "alice";
		Engine.Click(100, 30);
		Engine.Run(2.1f);
		Assert.Contains("label \"Logged in as alice\" [0, 700, 200, 25]", Engine.drawn);
		// alice has nothing saved, so Continue shows its disabled texture; back on tester, the
		// progress saved at the start enables it again.
		Assert.Equal("disabled", GameObject.Find("Button - Continue").guiTexture.texture.name);

		EvvivanLogin.nextPlayer = "tester";
		Engine.Click(100, 30);
		Engine.Run(2.1f);
		Assert.Contains("label \"Logged in as tester\" [0, 700, 200, 25]", Engine.drawn);
		Assert.Equal("normal", GameObject.Find("Button - Continue").guiTexture.texture.name);
	}

	[Fact]
	public void MusicShowsItsLoadingTextThenPlaysTheSongsOneAfterTheOther()
	{
		Load(GameLevel.Loading);
		Assert.Equal("Loading music... 0%", Text("Music Loader Text"));
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("Music Loader Text"));
		Assert.Contains("audio: song1.ogg", Output);
		// Song 2 has not started 19.8 s in, and has by 20.3 s.
		Engine.Run(19.5f);
		Assert.DoesNotContain("song2", Output);
		Engine.Run(0.5f);
		Assert.Contains("audio: song2.ogg", Output);
	}

	[Fact]
	public void MusicSkipsASongThatNoDownloadFillsAndLoopsOn()
	{
		GameObject music = new GameObject("Music");
		Engine.Prefab(music);
		music.AddComponent(typeof(AudioSource));
		OldMusicPlayer player = (OldMusicPlayer)music.AddComponent(typeof(OldMusicPlayer));
		player.songs = new string[] { "song1.ogg", "song2.ogg", "song3.ogg", "song4.ogg" };
		player.loaderBackground = (GUITexture)new GameObject("Loader").AddComponent(typeof(GUITexture));
		player.loaderText = (GUIText)new GameObject("Loader Text").AddComponent(typeof(GUIText));
		UnityEngine.Object.Instantiate(music);
		Engine.Run(61);
		Assert.DoesNotContain("Error", Output);
		// With four songs, one of which no download fills, song 1 must come round twice in 61 s
		// with no error logged, so the list wraps past the skipped song.
		Assert.Equal(2, Output.Split("audio: song1.ogg").Length - 1);
	}
}
