using UnityEngine;
using Xunit;

/// <summary>Pies on clowns, clowns on the ground, the backdrop and the ball; the score text; winning's achievements.</summary>
public class ScoringTests : Play
{
	/// <summary>Level 13: 60 points, 40 pies, the first clown up after 0.8 s.</summary>
	void FirstClown()
	{
		Start(GameLevel.Game, 12);
		StartRound();
		Engine.Run(1);
	}

	static int Remaining { get { return OldScoreManager.instance.getPointsRemaining(); } }

	void Throw(string at)
	{
		Engine.Click(512, 400);
		Engine.Hit("Pie(Clone)", at);
	}

	[Fact]
	public void AnAirHitThenCombosFromOtherPiesThenGroundHits()
	{
		FirstClown();
		GameObject hat = GameObject.Find("surface_hat");
		Throw("clown_body");
		Assert.Equal("+10 Air Hit", Find<TextMesh>().text);
		Assert.Equal(50, Remaining);
		Assert.Equal(1, Profile.GetInt("clownsHit", 0));
		Assert.NotNull(hat.transform.parent);
		Engine.Hit("Pie(Clone)", "clown_head");
		Assert.Equal(50, Remaining);

		Throw("clown_head");
		Assert.Equal(48, Remaining);
		Assert.Null(hat.transform.parent);
		Assert.Null(hat.GetComponent(typeof(Joint)));
		Assert.Equal(1, Profile.GetInt("clownsHit", 0));
		for (int i = 0; i < 3; i++)
			Throw("clown_body");
		Assert.Equal(42, Remaining);
		Assert.Contains("Evvivan: achievement 46 for tester", Output);

		Engine.Hit("clown_body", "Ground");
		Throw("clown_body");
		Assert.Equal(41, Remaining);
		Assert.Contains("audio: hit", Output);
	}

	[Fact]
	public void TheBackSlamAndTheBallScoreOnceEachAndTheBackSlamOnlyInTheAir()
	{
		FirstClown();
		Engine.Hit("clown_body", "Backdrop");
		Engine.Hit("clown_head", "Backdrop");
		Assert.Equal(55, Remaining);
		Engine.Hit("clown_body", "Ball");
		Engine.Hit("clown_body", "Ball");
		Assert.Equal(53, Remaining);
		Assert.Contains("Evvivan: achievement 48 for tester", Output);
		Assert.Contains("Evvivan: achievement 49 for tester", Output);

		Engine.Run(1.25f);
		Engine.Hit("clown_body", "Ground");
		Engine.Hit("clown_body", "Backdrop");
		Assert.Equal(53, Remaining);
	}

	[Fact]
	public void PiesStopScoringAfterEightSeconds()
	{
		FirstClown();
		Engine.Click(512, 400);
		Engine.Run(8.1f);
		Engine.Hit("Pie(Clone)", "clown_body");
		Assert.Equal(60, Remaining);
		Throw("clown_body");
		Assert.Equal(50, Remaining);
	}

	[Fact]
	public void TheScoreTextRisesOneUnitASecondAndGoesAfterFiveSeconds()
	{
		FirstClown();
		Throw("clown_body");
		TextMesh text = Find<TextMesh>();
		Assert.Equal("+10 Air Hit", text.text);
		float y = text.transform.position.y;
		Engine.Run(1);
		Assert.Equal(y + 1, text.transform.position.y, 1);
		Engine.Run(4.1f);
		Assert.True(text == null);
	}

	[Fact]
	public void WinningTheSecondLevelGrantsItsAchievementOnce()
	{
		Start(GameLevel.Game, 1);
		OldScoreManager.instance.scoreEvent(Vector3.zero, 22, "+22");
		OldScoreManager.instance.scoreEvent(Vector3.zero, 2, "+2");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Output, "achievement 40 for tester"));
		Assert.Equal(0, Remaining);
	}
}
