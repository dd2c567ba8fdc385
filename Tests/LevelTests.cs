/*
 * Plays the game level through the engine: the intro read from the level table, clown spawning,
 * throwing and its exceptions, winning, saving, advancing, resetting and the keys. WinLevelOne is
 * shared setup that ends with the Round Clear message showing. Tests read GUI texts, object
 * counts, positions and the saved profile to check each step.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A level: intro, start, throwing, winning, reset.</summary>
public class LevelTests : Play
{
	[Fact]
	public void TheIntroShowsTheLevelFromTheTable()
	{
		Start(GameLevel.Game);
		Assert.Equal("Click to Throw Metal\nPies at Clowns", Text("GUI - Level Name"));
		Assert.Equal("(Level 1)", Text("GUI - Level Details"));
		// Level 1 of the table: 5 clowns, 45 pies and 10 points, with a hint taken from
		// OldUpdateGUI's list.
		Assert.Equal("5", Text("Intro - Clowns"));
		Assert.Equal("45", Text("Intro - Pies"));
		Assert.Equal("10", Text("Intro - Points"));
		Assert.Contains(Text("Intro - Hint"), Find<OldUpdateGUI>().hints.ToArray());
		Assert.Equal("10", Text("GUI - Points"));
	}

	[Fact]
	public void StartHidesTheIntroSwitchesCamerasAndSpawnsTheClownsByCountAndDelay()
	{
		Start(GameLevel.Game);
		GameObject hint = GameObject.Find("Intro - Hint");
		ClickOn("Button - Start");
		Assert.False(hint.active);
		Assert.Equal("Game Camera", Camera.main.name);
		Assert.False(Find<BlurEffect>().enabled);
		// The first clown appears between 0.7 s and 0.9 s after Start, the second by 2.15 s and
		// all five by 7.15 s; spawned clown bodies carry the Clown tag, although the prefab pieces
		// are Untagged.
		Engine.Run(0.7f);
		Assert.Equal(0, Count<OldRagdollController>());
		Engine.Run(0.2f);
		Assert.Equal(1, Count<OldRagdollController>());
		Assert.Equal("Clown", GameObject.Find("clown_body").tag);
		Engine.Run(1.25f);
		Assert.Equal(2, Count<OldRagdollController>());
		Engine.Run(5);
		Assert.Equal(5, Count<OldRagdollController>());
		Assert.Contains("audio: launch.wav", Output);
		Assert.Equal(0, GameObject.Find("GUI - Bottom Parent").transform.position.y, 2);
	}

	[Fact]
	public void AClickThrowsAPieUnlessItLandsOnAnIgnoredElement()
	{
		Start(GameLevel.Game);
		// Before the round starts, a click throws nothing.
		Engine.Click(512, 400);
		Assert.Null(GameObject.Find("Pie(Clone)"));
		StartRound();
		Engine.Click(512, 400);
		Rigidbody pie = GameObject.Find("Pie(Clone)").rigidbody;
		Assert.True(pie.velocity.z > 30);
		Assert.Equal(44, OldScoreManager.instance.getPiesRemaining());

		GameObject next = GameObject.Find("Button - Next Level");
		((Button)next.GetComponent(typeof(Button))).Disable();
		next.SendMessage("Fly", true);
		Engine.Run(3);
		// 307 is 0.4 of a 768-pixel height, where the disabled Next button has flown; the pie
		// count stays at 44 and no level loads.
		Engine.Click(512, 307);
		Assert.Equal(44, OldScoreManager.instance.getPiesRemaining());
		Assert.Equal((int)GameLevel.Game, Application.loadedLevel);
	}

	[Fact]
	public void TheLastPieIsFollowedAndRunningOutShowsTheMessageAndTheResetButton()
	{
		ThrowTheOnlyPie();
		Assert.NotNull(Camera.main.GetComponent(typeof(OldPieCamera)));
		// Throwing the last pie adds a pie camera, slows time to 0.4 and shows No Pies; later
		// clicks throw nothing, and the Reset button reaches its 0.3 spot.
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(GameObject.Find("GUI - No Pies").guiTexture.enabled);
		Engine.Click(512, 400);
		Assert.Equal(1, Count<OldDeliciousPie>());
		Engine.Run(3);
		Assert.Equal(0.3f, GameObject.Find("Button - Reset Level").transform.position.y, 2);
		Assert.DoesNotContain("Exception", Output);
	}

	void WinLevelOne()
	{
		Start(GameLevel.Game);
		StartRound();
		Engine.Run(1);
		Engine.Click(512, 400);
		Engine.Hit("Pie(Clone)", "clown_body");
		Assert.True(GameObject.Find("GUI - Round Clear").guiTexture.enabled);
	}

	[Fact]
	public void NextSavesTheLevelAndPiesAndLoadsTheNextLevelThenPlayStartsAgainFromOne()
	{
		WinLevelOne();
		Engine.Run(1);
		ClickOn("Button - Next Level");
		Assert.Equal("(Level 2)", Text("GUI - Level Details"));
		Assert.Equal("One Clown to Rule Them All.", Text("GUI - Level Name"));
		// The player's file holds savedLevel=1, the index of the next level, and totalPies=1 for
		// the single pie thrown.
		string saved = File.ReadAllText(Path.Combine(System.Environment.GetEnvironmentVariable("EVVIVAN_PROFILES"), "tester.txt"));
		Assert.Contains("savedLevel=1", saved);
		Assert.Contains("totalPies=1", saved);

		Engine.Key("escape");
		Engine.Run(0.1f);
		ClickOn("Button - Play");
		Assert.Equal("(Level 1)", Text("GUI - Level Details"));
		Assert.Equal("Click to Throw Metal\nPies at Clowns", Text("GUI - Level Name"));
	}

	[Fact]
	public void SpaceAdvancesOnlyOnceTheLevelIsWon()
	{
		Start(GameLevel.Game);
		// Space before the level is won leaves Level 1 showing.
		Engine.Key("space");
		Engine.Run(0.04f);
		Assert.Equal("(Level 1)", Text("GUI - Level Details"));
		WinLevelOne();
		Engine.Key("space");
		Engine.Run(0.04f);
		Assert.Equal("(Level 2)", Text("GUI - Level Details"));
		Assert.Equal("One Clown to Rule Them All.", Text("GUI - Level Name"));
		Assert.Equal(1, Profile.GetInt("savedLevel", 0));
	}

	[Fact]
	public void ResetClearsTheBoardWithTheBlurThenReloadsTheLevel()
	{
		ThrowTheOnlyPie();
		Engine.Run(3);
		BlurEffect blur = Find<BlurEffect>();
		ClickOn("Button - Reset Level");
		Engine.Run(0.5f);
		Assert.True(blur.enabled);
		// Half a second into the reset the blur spread is between 2 and 3 and the Round Clear fade
		// runs backwards; about 3 s in, the single-pie Level 4 is back with its 1 pie.
		Assert.InRange(blur.blurSpread, 2, 3);
		Assert.True(GameObject.Find("GUI - Round Clear").GetComponent(typeof(OldFadeInText)) is OldFadeInText fade && fade.speed < 0);
		Engine.Run(2.6f);
		Assert.Equal("(Level 4)", Text("GUI - Level Details"));
		Assert.Equal("1", Text("GUI - Pies"));
	}

	[Fact]
	public void RReloadsTheLevelAndEscapeGoesToTheTitle()
	{
		Start(GameLevel.Game);
		StartRound();
		Engine.Click(512, 400);
		Engine.Key("r");
		Engine.Run(0.04f);
		// R restores the full 45 pies and the intro hint.
		Assert.Equal("45", Text("GUI - Pies"));
		Assert.True(GameObject.Find("Intro - Hint").active);
		Engine.Key("escape");
		Engine.Run(0.04f);
		Assert.Equal((int)GameLevel.Title, Application.loadedLevel);
	}
}
