// The example: dotnet run --project example -- <Script> [inputs]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Dispatches on the first argument, matched exactly and case-sensitively, and returns the exit
	/// code: 2 for no arguments or an unknown script, 1 for a missing input image, 0 otherwise.
	/// Texture and crash scripts get the whole argument array, the script name included; every
	/// other case gets only what follows it.
	/// </summary>
	static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine("usage: <Script> [inputs]");
			return 2;
		}
		if (Array.IndexOf(Host.TextureScripts, args[0]) >= 0)
			return TextureCase(args);
		if (Array.IndexOf(Host.CrashScripts, args[0]) >= 0)
			return CrashCase(args);
		// For example, "ResetCS 1 2 3" gives inputs {"1", "2", "3"}, and Vector(inputs, 0) reads
		// them as x, y, z.
		string[] inputs = args.Skip(1).ToArray();
		switch (args[0])
		{
			case "ForkBothControllerCS":
				ForkCase(inputs);
				return 0;
			case "ResetCS":
				// The rigidbody starts at (0, 1, 0), and Build has already sent Awake and Start
				// with it there.
				ResetCS reset = Host.BuildReset(new Vector3(0, 1, 0));
				Console.WriteLine("start " + reset.rigidbody.position);
				foreach (string message in new[] { "EnterArea", "LeaveArea" })
				{
					// Both rounds put the body back at the same first three inputs, so EnterArea
					// and LeaveArea are each seen from the same spot and the same Update before
					// them.
					reset.rigidbody.position = Vector(inputs, 0);
					reset.gameObject.SendMessage("Update");
					Console.WriteLine("moved " + reset.curPos);
					reset.gameObject.SendMessage(message);
					reset.gameObject.SendMessage("Update");
					Console.WriteLine("after " + message + " " + reset.curPos);
				}
				return 0;
			case "LogPlateResetCS":
				// With fewer than three inputs the plate starts at (2, 0.5, 4). A second triple in
				// inputs 3 to 5 moves it only after Awake and Start, so the printed start position
				// can differ from where it now stands.
				LogPlateResetCS plate = Host.BuildLogPlate(inputs.Length < 3 ? new Vector3(2, 0.5f, 4) : Vector(inputs, 0));
				if (inputs.Length >= 6)
				{
					plate.transform.position = Vector(inputs, 3);
					Console.WriteLine("moved to " + plate.transform.position);
				}
				Console.WriteLine("prefab " + plate.GetPrefab().name + " position " + plate.GetStartPos() + " rotation " + plate.GetStartRot());
				return 0;
			case "BridgeSkriptCS":
				// Each input is one part's height; RunBridge sends one Update before the drags are
				// read back.
				foreach (Transform part in Host.RunBridge(inputs.Select(Number).ToArray()).allTrans)
					Console.WriteLine("part at y " + Number(part.position.y) + ": drag " + Number(part.rigidbody.drag) + ", angular drag " + Number(part.rigidbody.angularDrag));
				return 0;
			case "BreakForceDecreaseCS":
				// The joint starts with breakForce 1000 and breakTorque 500. Each press advances
				// Time.time by 0.02 s, and values are printed after every press, so any change
				// accumulates from one line to the next.
				BreakForceDecreaseCS breaking = Host.BuildBreakForce(true);
				Joint joint = breaking.GetComponent<Joint>();
				foreach (string speed in inputs)
				{
					Host.Hit(breaking.gameObject, Number(speed), "Untagged", "OnCollisionStay");
					Console.WriteLine("pressed at " + speed + ": breakForce " + Number(joint.breakForce) + ", breakTorque " + Number(joint.breakTorque));
				}
				return 0;
			case "GetInertiaTensor":
				Console.WriteLine("myInertiaTensor " + Host.RunInertia(Vector(inputs, 0)).myInertiaTensor);
				return 0;
			case "DisableOnStartCS":
				DisableOnStartCS disable = Host.Build<DisableOnStartCS>();
				// Build has already sent Awake and Start, so this shows their effect before any
				// Update.
				Console.WriteLine("activeSelf before the first frame " + disable.gameObject.activeSelf);
				disable.gameObject.SendMessage("Update");
				Console.WriteLine("activeSelf after it " + disable.gameObject.activeSelf);
				return 0;
			case "HUDFPS":
				HudCase(inputs);
				return 0;
			case "PerformanceDisplayHandlers":
				// Inputs starting with "+Mult" are dropped here.
				PerformanceCase(inputs.Where(input => !input.StartsWith("+Mult")).ToArray());
				return 0;
			case "DisplayHandler":
				DisplayHandler display = Host.BuildDisplay();
				// Needs six inputs in this order: label text, three limits, an integer medal
				// number and a progress value.
				display.SetText(inputs[0]);
				display.SetLimits(Number(inputs[1]), Number(inputs[2]), Number(inputs[3]));
				display.SetMedal(int.Parse(inputs[4]));
				display.SetProgress(Number(inputs[5]));
				Console.WriteLine("label \"" + display.textLabel.text + "\"");
				foreach (UITexture medal in display.mELabel)
					Console.WriteLine(medal.name + " x " + Number(medal.transform.localPosition.x) + ", uvRect " + medal.uvRect);
				Console.WriteLine("progress bar x " + Number(display.progressBar.localPosition.x) + ", width " + Number(display.progressBar.localScale.x));
				return 0;
			case "ParkourScript1CS":
				ParkourScript1CS parkour = Host.BuildParkour();
				// Every ring number is passed to RingActive before any message is sent. Each of
				// the three messages is then followed by OnGUI, whose GUI.Toggle calls print
				// through Debug.Log.
				foreach (string ring in inputs)
					parkour.RingActive(int.Parse(ring));
				foreach (string message in new[] { "Update", "EnterArea", "LeaveArea" })
				{
					parkour.gameObject.SendMessage(message);
					Console.WriteLine("after " + message + ", OnGUI draws:");
					parkour.gameObject.SendMessage("OnGUI");
				}
				return 0;
			case "CaptureScreensCS":
				// Set before Build, so the level name is already in place when Awake and Start
				// run. inputs[1] is the number of 0.02 s frames.
				Application.loadedLevelName = inputs[0];
				CaptureScreensCS capture = Host.Build<CaptureScreensCS>();
				for (int frame = 0; frame < int.Parse(inputs[1]); frame++)
					Host.Frame(capture.gameObject, 0.02f);
				return 0;
			case "PlayAudio":
				PlayAudio player = Host.BuildPlayAudio();
				foreach (string input in inputs)
				{
					Console.WriteLine("> " + input);
					switch (input)
					{
						case "Play": player.Play(); break;
						case "Next": player.Next(); break;
						case "Stop": player.Stop(); break;
						// "end" stands for the clip running out: the source reports not playing,
						// as the engine would once the clip ends. Any word not listed is one 0.02
						// s frame.
						case "end": player.mySource.isPlaying = false; break;
						default: Host.Frame(player.gameObject, 0.02f); break;
					}
				}
				return 0;
			case "FireParticleCS":
				Host.BuildFireParticle().Fire();
				return 0;
			case "ArrowMatActivateCS":
				ArrowMatActivateCS arrow = Host.BuildArrowMat();
				// With no inputs this runs Activate and then Deactivate. Any word other than
				// "Activate" deactivates.
				foreach (string call in inputs.Length > 0 ? inputs : new[] { "Activate", "Deactivate" })
				{
					if (call == "Activate")
						arrow.Activate();
					else
						arrow.Deactivate();
					Console.WriteLine("after " + call + ": materials " + string.Join(", ", arrow.renderer.materials.Select(m => m.name)));
				}
				return 0;
			case "ArrowMatrixAnimateCS":
				ArrowMatrixAnimateCS matrix = Host.BuildArrowMatrix();
				// inputs[0] is the number of FixedUpdate steps, and steps are counted from 1.
				for (int step = 1; step <= int.Parse(inputs[0]); step++)
				{
					matrix.gameObject.SendMessage("FixedUpdate");
					Console.WriteLine("step " + step + ": offset " + matrix.myMat.mainTextureOffset);
				}
				return 0;
			case "CharacterAnimatorCS":
				CharacterAnimatorCS character = Host.BuildCharacterAnimatorCS();
				// inputs[0] is used first as the lean, then as the blend passed by ref. The blend
				// printed is read back from the animator.
				HeadGrabAndLean(character.myAnim, character.DoHeadGrab, character.SetLean, character.GetLean, inputs);
				float blend = Number(inputs[0]);
				character.SetBlend(ref blend);
				Console.WriteLine("blend " + Number(character.myAnim.GetFloat("blend")));
				// The hash of inputs[1] becomes layer 0's current state, so ControllerDown and
				// LeanState see the animator in that named state.
				character.myAnim.currentState.nameHash = Animator.StringToHash(inputs[1]);
				Console.WriteLine("in \"" + inputs[1] + "\": ControllerDown " + character.ControllerDown() + ", LeanState " + character.LeanState());
				return 0;
			case "CharacterAnimato":
				CharacterAnimato animato = Host.BuildCharacterAnimato();
				HeadGrabAndLean(animato.GetComponent<Animator>(), animato.DoHeadGrab, animato.SetLean, animato.GetLean, inputs);
				return 0;
		}
		// Reached only when no case matched, since every case returns.
		Console.WriteLine("unknown script: " + args[0]);
		return 2;
	}

	/// <summary>
	/// Parsed with the invariant culture, so "0.5" reads the same on any system locale.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Up to five decimals with trailing zeros dropped: 0.1234567 prints as "0.12346", 2.0 as "2"
	/// and 0.25 as "0.25".
	/// </summary>
	static string Number(float value)
	{
		return value.ToString("0.#####", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Reads three consecutive inputs from index at; at 3 reads inputs 3, 4 and 5.
	/// </summary>
	static Vector3 Vector(string[] inputs, int at)
	{
		return new Vector3(Number(inputs[at]), Number(inputs[at + 1]), Number(inputs[at + 2]));
	}

	/// <summary>A number is the ForkWidth axis for one physics step; T0 to T3 send a trigger entry to that ForkLockCS; C and a name send a contact on a Fork collider of that name.</summary>
	static void ForkCase(string[] inputs)
	{
		// BuildFork sets Time.time to 0.2 s and Time.deltaTime to 0.02 s, and every trigger points
		// at the same controller.
		ForkLockCS[] triggers = Host.BuildFork();
		ForkBothControllerCS fork = triggers[0].forkController;
		foreach (string input in inputs)
		{
			if (input.StartsWith("T"))
			{
				// A trigger entry leaves Time.time where it is, so it shares the time of the step
				// before it.
				triggers[int.Parse(input.Substring(1))].gameObject.SendMessage("OnTriggerEnter");
				Console.WriteLine("trigger " + input.Substring(1) + " entered at " + Number(Time.time));
				continue;
			}
			if (input.StartsWith("C"))
			{
				// A step of 0 keeps Time.time unchanged. The contact has speed 0, and the touched
				// collider is tagged "Fork" and named after the rest of the input.
				Host.Hit(fork.gameObject, 0, "Fork", "OnCollisionStay", input.Substring(1), 0);
				Console.WriteLine("contact on Fork collider " + input.Substring(1) + " at " + Number(Time.time));
				continue;
			}
			// Any other input must be a number; it sets the ForkWidth axis and advances Time.time
			// by 0.02 s.
			Host.ForkStep(fork, Number(input));
			Console.WriteLine("axis " + input + ": forkDist " + Number(fork.forkDist) + ", colliders x " + Number(fork.leftCollider.transform.localPosition.x) + " " + Number(fork.rightCollider.transform.localPosition.x) + ", walls x " + Number(fork.leftWallCollider.transform.localPosition.x) + " " + Number(fork.rightWallCollider.transform.localPosition.x));
		}
	}

	static int TextureCase(string[] args)
	{
		if (args.Length < 3)
		{
			Console.WriteLine("usage: " + args[0] + " in.png out.png");
			return 2;
		}
		if (!File.Exists(args[1]))
		{
			Console.WriteLine("no such file: " + args[1]);
			return 1;
		}
		// The image is always decoded into four bytes per pixel, red, green, blue and alpha,
		// whatever channels the file has.
		ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(args[1]), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
		Texture2D map = new Texture2D(image.Width, image.Height);
		for (int y = 0; y < image.Height; y++)
			for (int x = 0; x < image.Width; x++)
			{
				// Decoded rows run from top to bottom, but the texture's y counts upward, so rows
				// are flipped. In a three-row image, y = 0 reads row 2 at offset 4 * (x + 2 *
				// width).
				int at = 4 * (x + (image.Height - 1 - y) * image.Width);
				map.SetPixel(x, y, new Color(image.Data[at] / 255f, image.Data[at + 1] / 255f, image.Data[at + 2] / 255f, image.Data[at + 3] / 255f));
			}
		// The result is always 256 by 256, whatever the size of the input image.
		Texture2D outTexture = Host.RunTextureScript(args[0], map);
		byte[] data = new byte[4 * 256 * 256];
		for (int y = 0; y < 256; y++)
			for (int x = 0; x < 256; x++)
			{
				Color c = outTexture.GetPixel(x, y);
				// The same flip in reverse, so texture row 0 becomes the last row of the PNG.
				int at = 4 * (x + (255 - y) * 256);
				data[at] = ToByte(c.r);
				data[at + 1] = ToByte(c.g);
				data[at + 2] = ToByte(c.b);
				data[at + 3] = ToByte(c.a);
			}
		using (FileStream stream = File.Create(args[2]))
			new ImageWriter().WritePng(data, 256, 256, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
		Console.WriteLine("wrote " + args[2]);
		return 0;
	}

	/// <summary>A number is one frame of that length; noGUIText leaves the GUIText out.</summary>
	static void HudCase(string[] inputs)
	{
		HUDFPS hud = Host.BuildHud(!inputs.Contains("noGUIText"));
		// Awake or Start may have switched the script off; in that case no frames are run.
		if (!hud.enabled)
		{
			Console.WriteLine("HUDFPS enabled: False");
			return;
		}
		GUIText shown = hud.GetComponent<GUIText>();
		// Starts from the GUIText's initial state, so a frame prints only when the text or the
		// colour has changed since the previous frame.
		string last = "text \"\", colour " + shown.material.color;
		foreach (string frameTime in inputs)
		{
			Host.Frame(hud.gameObject, Number(frameTime));
			string now = "text \"" + shown.text + "\", colour " + shown.material.color;
			if (now != last)
				Console.WriteLine("after a frame of " + frameTime + " s: " + now);
			last = now;
		}
	}

	/// <summary>A key name is one frame with that key pressed; a frame time, or COUNTxTIME, is that many frames of it.</summary>
	static void PerformanceCase(string[] inputs)
	{
		PerformanceDisplayHandlers performance = Host.BuildPerformance();
		float frameTime = 0.02f;
		KeyCode key;
		foreach (string input in inputs)
		{
			// A word that does not start with a digit and names a KeyCode, matched
			// case-sensitively, is one frame with that key pressed and released, using the latest
			// frame time.
			if (!char.IsDigit(input[0]) && Enum.TryParse(input, out key))
			{
				Host.KeyFrame(performance.gameObject, frameTime, key);
				continue;
			}
			// "5x0.1" splits into {"5", "0.1"} and gives five frames of 0.1 s; "0.03" gives one
			// frame. The time then holds for later key frames.
			string[] parts = input.Split('x');
			frameTime = Number(parts[parts.Length - 1]);
			for (int frame = 0; frame < (parts.Length > 1 ? int.Parse(parts[0]) : 1); frame++)
				Host.KeyFrame(performance.gameObject, frameTime, null);
		}
		Console.WriteLine("label \"" + performance.handler[0].textLabel.text + "\"");
		foreach (Camera cam in performance.myCam)
			Console.WriteLine(cam.name + ": SSAOEffect " + cam.GetComponent<SSAOEffect>().enabled + ", FastBloom " + cam.GetComponent<FastBloom>().enabled + ", Tonemapping " + cam.GetComponent<Tonemapping>().enabled + ", hdr " + cam.hdr);
		Console.WriteLine("HMD caps " + OVRManager.capiHmd.GetEnabledCaps() + ", sky _Emission " + Number(performance.skyMat.GetFloat("_Emission")));
	}

	/// <summary>
	/// Shared by both animator scripts. It reads HeadGrab straight after DoHeadGrab and again after
	/// one 0.1 s frame, which runs Update, LateUpdate and any coroutines whose wait has ended. The
	/// frame is sent to the animator's own object, which is also the one that holds the script.
	/// </summary>
	static void HeadGrabAndLean(Animator anim, Action doHeadGrab, Action<float> setLean, Func<float> getLean, string[] inputs)
	{
		doHeadGrab();
		Console.WriteLine("HeadGrab right after DoHeadGrab " + anim.GetBool("HeadGrab"));
		Host.Frame(anim.gameObject, 0.1f);
		Console.WriteLine("HeadGrab 0.1 s later " + anim.GetBool("HeadGrab"));
		setLean(Number(inputs[0]));
		Console.WriteLine("lean " + Number(getLean()));
	}

	static int CrashCase(string[] args)
	{
		GameObject body = Host.BuildCrash(args[0]);
		foreach (string speed in args.Skip(1))
		{
			Console.WriteLine("hit at " + speed);
			// Each hit advances Time.time by 0.02 s and is an OnCollisionEnter on an untagged
			// collider named chassis.
			Host.Hit(body, Number(speed));
		}
		return 0;
	}

	static byte ToByte(float value)
	{
		// Clamped to 0..1 before scaling. Math.Round rounds halves to even: 0.5 gives 127.5, which
		// becomes 128; -0.2 gives 0 and 1.3 gives 255.
		return (byte)Math.Round(255 * Math.Max(0f, Math.Min(1f, value)));
	}
}
