using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CrashSoundTests
{
	static string[] Clips(string printed)
	{
		return Regex.Matches(printed, @"clip crash\d volume (\S+)").Select(m => m.Groups[1].Value).ToArray();
	}

	[Theory]
	[InlineData("CrashCS", 2, 10, "3")]
	[InlineData("ChassisCrashCS", 0.5f, 5, "1.5")]
	[InlineData("NormalCrashCS", 2, 10, "3")]
	[InlineData("BrickBreakCS", 0.5f, 5, "1.5")]
	public void HitAboveThresholdPlaysAtSpeedVolume(string script, float below, float above, string volume)
	{
		// Seed 1 draws 0.249 first: a clip index inside the array for the scripts that may draw past it.
		Random.seed = 1;
		GameObject body = Host.BuildCrash(script);
		Assert.Empty(Clips(Run.Printed(() => Host.Hit(body, below))));
		Assert.Equal(new[] { volume }, Clips(Run.Printed(() => Host.Hit(body, above))));
	}

	[Fact]
	public void SameCrashNumberInsideTheGapIsHeldBackAnotherIsNot()
	{
		// Seed 1: CrashCS draws 0.111 (clip 0) and a gap of 0.0467 s, longer than the 0.02 s since the chassis sound.
		Random.seed = 1;
		GameObject chassis = Host.BuildCrash("ChassisCrashCS");
		GameObject crash = Host.BuildCrash("CrashCS");
		string printed = Run.Printed(() =>
		{
			Host.Hit(chassis, 20);
			Host.Hit(crash, 10);
			Host.Hit(chassis, 20);
		});
		Assert.Equal(new[] { "3", "3" }, Clips(printed));
	}

	[Fact]
	public void ChassisSkipsWheelContactsAndCapsVolume()
	{
		GameObject chassis = Host.BuildCrash("ChassisCrashCS");
		Assert.Empty(Clips(Run.Printed(() => Host.Hit(chassis, 20, "Wheel"))));
		Assert.Equal(new[] { "3" }, Clips(Run.Printed(() => Host.Hit(chassis, 20))));
	}
}
