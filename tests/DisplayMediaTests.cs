/*
 * Drives the display, media and animation scripts through Host, frame by frame or message by
 * message, and checks what they show: label and GUI text, colours, UV rectangles, transforms,
 * material slots and animator flags. Console output captured by Run.Printed is the record of
 * drawing, screenshots and sounds. The OVR caps and Application.loadedLevelName are static, so
 * their state carries over between tests.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DisplayMediaTests
{
	/// <summary>
	/// The mean rate is 1 / frameTime. The colour is red only at 5 FPS, red plus green (yellow) at
	/// 20 FPS and green only at 50 FPS.
	/// </summary>
	[Theory]
	[InlineData(0.2f, "5.00 FPS", 1, 0)]
	[InlineData(0.05f, "20.00 FPS", 1, 1)]
	[InlineData(0.02f, "50.00 FPS", 0, 1)]
	public void HudShowsMeanFrameRateInItsColourBand(float frameTime, string text, float red, float green)
	{
		HUDFPS hud = Host.BuildHud(true);
		// The 0.5 s interval has ended once the frames add up to it.
		for (float passed = 0; passed < 0.5f; passed += frameTime)
			Host.Frame(hud.gameObject, frameTime);
		GUIText shown = hud.GetComponent<GUIText>();
		Assert.Equal(text, shown.text);
		Assert.Equal(new Color(red, green, 0), shown.material.color);
	}

	[Fact]
	public void HudWithoutGuiTextTurnsItselfOff()
	{
		Assert.False(Host.BuildHud(false).enabled);
	}

	static string Label(PerformanceDisplayHandlers performance)
	{
		return performance.handler[0].textLabel.text;
	}

	[Fact]
	public void PerformanceKeysToggleEffectsAndQuality()
	{
		PerformanceDisplayHandlers performance = Host.BuildPerformance();
		// Before any key, the 4096 bit of the static headset caps is expected to be set.
		Assert.Equal(4096u, OVRManager.capiHmd.GetEnabledCaps() & 4096);
		foreach (KeyCode key in new[] { KeyCode.S, KeyCode.B, KeyCode.H, KeyCode.F3 })
			Host.KeyFrame(performance.gameObject, 0.02f, key);
		// The 960 x 1080 size comes from the fixed OVRDisplay eye description. The trailing spaces
		// belong to the expected text, so EndsWith fails if they change.
		Assert.EndsWith("RTsize960X1080px/eye 10Pow2 samples Q2      ", Label(performance));
		Camera cam = performance.myCam[1];
		Assert.False(cam.GetComponent<SSAOEffect>().enabled || cam.GetComponent<FastBloom>().enabled || cam.GetComponent<Tonemapping>().enabled || cam.hdr);
	}

	[Fact]
	public void PerformanceStatisticsOnceTheSamplesAreFull()
	{
		PerformanceDisplayHandlers performance = Host.BuildPerformance();
		// Frames 0 to 89 take 10 ms, 90 to 99 take 20 ms and the last two 10 ms again. The
		// expected text matches only the first hundred samples.
		for (int frame = 0; frame < 102; frame++)
			Host.KeyFrame(performance.gameObject, frame < 90 || frame > 99 ? 0.01f : 0.02f, null);
		// 90 frames of 10 ms and 10 of 20 ms: mean 11 ms, top tenth 20 ms, max 20 ms.
		Assert.StartsWith("Avg.ft.11.00/ ftud 20.00/ max.ft20.00ms", Label(performance));
	}

	[Fact]
	public void SampleCountKeyTakesEffectWithTheNextStatistics()
	{
		PerformanceDisplayHandlers performance = Host.BuildPerformance();
		// Alpha3 is pressed on the first frame. After 102 frames the average still reads 0.00.
		// Only after 1003 frames in all does the label name 10Pow3.
		Host.KeyFrame(performance.gameObject, 0.01f, KeyCode.Alpha3);
		for (int frame = 0; frame < 101; frame++)
			Host.KeyFrame(performance.gameObject, 0.01f, null);
		Assert.StartsWith("Avg.ft.0.00/", Label(performance));
		for (int frame = 0; frame < 901; frame++)
			Host.KeyFrame(performance.gameObject, 0.01f, null);
		Assert.Contains("10Pow3", Label(performance));
	}

	[Fact]
	public void DisplayShowsTextLimitsMedalAndProgress()
	{
		DisplayHandler display = Host.BuildDisplay();
		display.SetText("Lap 2");
		// The marks are expected at −78, 0 and 78, which fits (limit − 0.5) × 260: for example,
		// 0.2 gives −78.
		display.SetLimits(0.2f, 0.5f, 0.8f);
		display.SetMedal(2);
		// The bar is 0.5 × 265 = 132.5 wide, centred at −132.5 + 132.5 / 2 = −66.25, so its left
		// end stays at −132.5.
		display.SetProgress(0.5f);
		Assert.Equal("Lap 2", display.textLabel.text);
		Assert.Equal(new[] { -78f, 0f, 78f }, display.mELabel.Select(m => (float)System.Math.Round(m.transform.localPosition.x, 3)));
		Assert.Equal(new Rect(0, 0, 0.5f, 0.5f), display.mELabel[1].uvRect);
		Assert.Equal(-66.25f, display.progressBar.localPosition.x, 3);
		Assert.Equal(132.5f, display.progressBar.localScale.x, 3);
	}

	[Theory]
	[InlineData(0, "0 1|0 1|0 1")]
	[InlineData(1, "1 1|0 1|0 1")]
	[InlineData(3, "0 1|0 1|1 0")]
	[InlineData(4, "0 1|0 1|0 1")]
	public void SetMedalSwapsOneMedalOrResetsAll(int medal, string halvesOfUv)
	{
		DisplayHandler display = Host.BuildDisplay();
		// For medal 0 the other three are set first, so the all-default result shows that 0 resets
		// them.
		if (medal == 0)
			for (int other = 1; other <= 3; other++)
				display.SetMedal(other);
		display.SetMedal(medal);
		// Each UV origin is doubled into halves. Medal 1 moves the first label to (0.5, 0.5) and
		// medal 3 moves the third to (0.5, 0). Medal 4 leaves each label at (0, 0.5).
		Assert.Equal(halvesOfUv, string.Join("|", display.mELabel.Select(m => (int)(2 * m.uvRect.x) + " " + (int)(2 * m.uvRect.y))));
	}

	[Theory]
	[InlineData(-1, -132.5f, 0)]
	[InlineData(2, 0, 265)]
	public void SetProgressClamps(float progress, float x, float width)
	{
		// Progress −1 gives width 0 at −132.5, and progress 2 gives width 265 centred at 0, so
		// progress is clamped to 0..1.
		DisplayHandler display = Host.BuildDisplay();
		display.SetProgress(progress);
		Assert.Equal(x, display.progressBar.localPosition.x, 3);
		Assert.Equal(width, display.progressBar.localScale.x, 3);
	}

	[Fact]
	public void ParkourDrawsRingTogglesOnlyInsideTheArea()
	{
		ParkourScript1CS parkour = Host.BuildParkour();
		parkour.RingActive(1);
		Assert.Equal("", Run.Printed(() => parkour.gameObject.SendMessage("OnGUI")));
		parkour.gameObject.SendMessage("EnterArea");
		string drawn = Run.Printed(() => parkour.gameObject.SendMessage("OnGUI"));
		Assert.Equal(new[] { "toggle (x:580, y:16, width:25.6, height:25.6) False", "toggle (x:640, y:16, width:25.6, height:25.6) True", "toggle (x:700, y:16, width:25.6, height:25.6) False" }, drawn.Trim().Split('\n').Select(l => l.Trim()));
		parkour.gameObject.SendMessage("LeaveArea");
		Assert.Equal("", Run.Printed(() => parkour.gameObject.SendMessage("OnGUI")));
	}

	[Fact]
	public void CaptureSavesOnePaddedScreenshotPerFrame()
	{
		Application.loadedLevelName = "Level1";
		CaptureScreensCS capture = Host.Build<CaptureScreensCS>();
		string printed = Run.Printed(() =>
		{
			Host.Frame(capture.gameObject, 0.02f);
			Host.Frame(capture.gameObject, 0.02f);
		});
		// One screenshot is taken per frame. Each is named after the level, with six spaces before
		// a counter that starts at 0.
		Assert.Equal("screenshot \"Level1      0.png\" at size 2\nscreenshot \"Level1      1.png\" at size 2", printed.Trim().Replace("\r", ""));
	}

	static string[] Started(string printed)
	{
		return Regex.Matches(printed, @"play (\S+)").Select(m => m.Groups[1].Value).ToArray();
	}

	[Fact]
	public void PlayAudioPlaysNextAndStops()
	{
		PlayAudio player = Host.BuildPlayAudio();
		string printed = Run.Printed(() =>
		{
			Host.Frame(player.gameObject, 0.02f);
			player.Play();
			player.Next();
		});
		string[] started = Started(printed);
		Assert.Equal(2, started.Length);
		Assert.NotEqual(started[0], started[1]);
		player.Stop();
		Assert.False(player.mySource.isPlaying);
		Assert.Empty(Started(Run.Printed(() => Host.Frame(player.gameObject, 0.02f))));
	}

	[Fact]
	public void PlayAudioNeverRepeatsTheLastClip()
	{
		PlayAudio player = Host.BuildPlayAudio();
		string printed = Run.Printed(() =>
		{
			Host.Frame(player.gameObject, 0.02f);
			player.Play();
			for (int song = 0; song < 30; song++)
			{
				// An idle source makes the next frame start another song. One start from Play plus
				// 30 gives 31, and no song may equal the one before it.
				player.mySource.isPlaying = false;
				Host.Frame(player.gameObject, 0.02f);
			}
		});
		string[] started = Started(printed);
		Assert.Equal(31, started.Length);
		for (int i = 1; i < started.Length; i++)
			Assert.NotEqual(started[i - 1], started[i]);
	}

	[Fact]
	public void FirePlaysParticlesAndSound()
	{
		FireParticleCS fire = Host.BuildFireParticle();
		Assert.Equal("particles Fire play\nplay fire", Run.Printed(fire.Fire).Trim().Replace("\r", ""));
	}

	[Fact]
	public void ArrowMaterialSwapsOnlySlotZero()
	{
		ArrowMatActivateCS arrow = Host.BuildArrowMat();
		arrow.Activate();
		Assert.Equal(new[] { "ArrowOn", "Shaft" }, arrow.renderer.materials.Select(m => m.name));
		arrow.Deactivate();
		Assert.Equal(new[] { "ArrowOff", "Shaft" }, arrow.renderer.materials.Select(m => m.name));
	}

	[Fact]
	public void ArrowMatrixStepsDownEveryEighthPhysicsStep()
	{
		ArrowMatrixAnimateCS matrix = Host.BuildArrowMatrix();
		// Eight steps bring y to −0.115. The ninth moves it by −0.125 to −0.24 and sets x to
		// −0.03.
		for (int step = 0; step < 8; step++)
			matrix.gameObject.SendMessage("FixedUpdate");
		Assert.Equal(-0.115f, matrix.myMat.mainTextureOffset.y, 4);
		matrix.gameObject.SendMessage("FixedUpdate");
		Assert.Equal(-0.24f, matrix.myMat.mainTextureOffset.y, 4);
		Assert.Equal(-0.03f, matrix.myMat.mainTextureOffset.x, 4);
	}

	/// <summary>
	/// HeadGrab must still be set 0.06 s after the grab and cleared by 0.12 s.
	/// </summary>
	static void AssertHeadGrabHoldsForATenth(Animator anim, System.Action doHeadGrab)
	{
		doHeadGrab();
		Host.Frame(anim.gameObject, 0.06f);
		Assert.True(anim.GetBool("HeadGrab"));
		Host.Frame(anim.gameObject, 0.06f);
		Assert.False(anim.GetBool("HeadGrab"));
	}

	[Fact]
	public void CharacterAnimatorCSGrabsLeansBlendsAndReadsStates()
	{
		CharacterAnimatorCS character = Host.BuildCharacterAnimatorCS();
		AssertHeadGrabHoldsForATenth(character.myAnim, character.DoHeadGrab);
		character.SetLean(0.4f);
		Assert.Equal(0.4f, character.GetLean());
		float blend = 0.7f;
		character.SetBlend(ref blend);
		Assert.Equal(0.7f, character.myAnim.GetFloat("blend"));
		// ControllerDown and LeanState read the current state's name hash, so the hash is set by
		// hand to each full state path.
		character.myAnim.currentState.nameHash = Animator.StringToHash("Base Layer.VincentControllerDown");
		Assert.True(character.ControllerDown() && !character.LeanState());
		character.myAnim.currentState.nameHash = Animator.StringToHash("Base Layer.Blend Tree");
		Assert.True(character.LeanState() && !character.ControllerDown());
	}

	[Fact]
	public void CharacterAnimatoGrabsAndLeans()
	{
		CharacterAnimato character = Host.BuildCharacterAnimato();
		AssertHeadGrabHoldsForATenth(character.GetComponent<Animator>(), character.DoHeadGrab);
		character.SetLean(-0.3f);
		Assert.Equal(-0.3f, character.GetLean());
	}
}
