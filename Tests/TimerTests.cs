using System.Threading;
using UnityEngine;
using Xunit;

public class TimerTests
{
	[Fact]
	public void TheTimerCountsWallClockSecondsFromItsLastReset()
	{
		OldTimer timer = new OldTimer();
		Thread.Sleep(60);
		Assert.InRange(timer.ElapsedSeconds(), 0.05f, 5);
		timer.Reset();
		Assert.InRange(timer.ElapsedSeconds(), 0, 0.05f);
	}

	[Fact]
	public void Md5SumGivesTheLowercaseHexDigest()
	{
		OldSceneGame scene = (OldSceneGame)new GameObject("Game").AddComponent(typeof(OldSceneGame));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", scene.Md5Sum("abc"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", scene.Md5Sum(""));
	}
}
