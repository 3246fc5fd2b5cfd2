// The host's part: builds what a scene would hold for a script, sends the engine's messages in the engine's order and hands back what came out.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static readonly string[] TextureScripts = { "firstscript", "dijkstra", "DijkstraDistance", "DijkstraOct", "DijkstraOctLink", "DijkstraQuadLink", "Astar", "AstarNode", "AstOct", "visgraph" };

	/// <summary>Hands the map in as someTexture and a 256x256 outTexture, sends Awake and Start, and returns outTexture.</summary>
	public static Texture2D RunTextureScript(string script, Texture2D map)
	{
		Type type = typeof(firstscript).Assembly.GetType(script);
		GameObject scene = new GameObject(script);
		Component component = scene.AddComponent(type);
		Texture2D outTexture = new Texture2D(256, 256);
		type.GetField("someTexture").SetValue(component, map);
		type.GetField("outTexture").SetValue(component, outTexture);
		scene.SendMessage("Awake");
		scene.SendMessage("Start");
		return outTexture;
	}

	public static readonly string[] CrashScripts = { "CrashCS", "ChassisCrashCS", "NormalCrashCS", "BrickBreakCS" };

	/// <summary>The object with the crash script, its AudioSource and three clips in the inspector's array; Awake and Start sent.</summary>
	public static GameObject BuildCrash(string script)
	{
		Type type = typeof(CrashCS).Assembly.GetType(script);
		GameObject body = new GameObject(script);
		Component crash = body.AddComponent(type);
		FieldInfo clips = type.GetFields().First(f => f.FieldType == typeof(AudioClip[]));
		clips.SetValue(crash, new[] { new AudioClip { name = "crash1" }, new AudioClip { name = "crash2" }, new AudioClip { name = "crash3" } });
		body.SendMessage("Awake");
		body.SendMessage("Start");
		return body;
	}

	/// <summary>One physics step (0.02 s, or that step) later, a hit (or with OnCollisionStay, a press) at that relative speed, touching one collider with that tag and name.</summary>
	public static void Hit(GameObject body, float speed, string colliderTag = "Untagged", string message = "OnCollisionEnter", string colliderName = "chassis", float step = 0.02f)
	{
		Time.time += step;
		Collider touched = new GameObject(colliderName).AddComponent<Collider>();
		touched.gameObject.tag = colliderTag;
		Collision hit = new Collision();
		hit.relativeVelocity = new Vector3(0, 0, speed);
		hit.contacts = new[] { new ContactPoint { thisCollider = touched } };
		body.SendMessage(message, hit);
	}

	/// <summary>An object with the script; the inspector's values set, then Awake and Start sent.</summary>
	public static T Build<T>(Action<T> inspector = null) where T : Component
	{
		T script = new GameObject(typeof(T).Name).AddComponent<T>();
		if (inspector != null)
			inspector(script);
		script.gameObject.SendMessage("Awake");
		script.gameObject.SendMessage("Start");
		return script;
	}

	/// <summary>The fork controller with its two colliders and two wall objects, and four ForkLockCS triggers (0 to 3) pointing at it, at game time 0.2 s.</summary>
	public static ForkLockCS[] BuildFork()
	{
		Time.time = 0.2f;
		Time.deltaTime = 0.02f;
		ForkBothControllerCS fork = Build<ForkBothControllerCS>(f =>
		{
			f.leftCollider = new GameObject("leftFork").AddComponent<Collider>();
			f.rightCollider = new GameObject("rightFork").AddComponent<Collider>();
			f.leftWallCollider = new GameObject("leftWall");
			f.rightWallCollider = new GameObject("rightWall");
		});
		return Enumerable.Range(0, 4).Select(no => Build<ForkLockCS>(t => { t.forkController = fork; t.triggerNo = no; })).ToArray();
	}

	/// <summary>One physics step with that ForkWidth axis value.</summary>
	public static void ForkStep(ForkBothControllerCS fork, float axis)
	{
		Time.time += Time.deltaTime;
		Input.axes["ForkWidth"] = axis;
		fork.gameObject.SendMessage("FixedUpdate");
	}

	public static ResetCS BuildReset(Vector3 start)
	{
		return Build<ResetCS>(r => r.gameObject.AddComponent<Rigidbody>().position = start);
	}

	public static LogPlateResetCS BuildLogPlate(Vector3 position)
	{
		return Build<LogPlateResetCS>(p =>
		{
			p.transform.position = position;
			p.myPrefab = new GameObject("LogPlatePrefab").transform;
		});
	}

	/// <summary>One part with a rigidbody at each height, then one frame.</summary>
	public static BridgeSkriptCS RunBridge(float[] heights)
	{
		BridgeSkriptCS bridge = Build<BridgeSkriptCS>(b => b.allTrans = heights.Select(y =>
		{
			GameObject part = new GameObject("part");
			part.AddComponent<Rigidbody>();
			part.transform.position = new Vector3(0, y, 0);
			return part.transform;
		}).ToList());
		bridge.gameObject.SendMessage("Update");
		return bridge;
	}

	/// <summary>With a joint of break force 1000 and break torque 500, or with none.</summary>
	public static BreakForceDecreaseCS BuildBreakForce(bool withJoint)
	{
		return Build<BreakForceDecreaseCS>(b =>
		{
			if (withJoint)
			{
				Joint joint = b.gameObject.AddComponent<ConfigurableJoint>();
				joint.breakForce = 1000;
				joint.breakTorque = 500;
			}
		});
	}

	public static GetInertiaTensor RunInertia(Vector3 tensor)
	{
		GetInertiaTensor inertia = Build<GetInertiaTensor>(g => g.gameObject.AddComponent<Rigidbody>().inertiaTensor = tensor);
		inertia.gameObject.SendMessage("Update");
		return inertia;
	}

	/// <summary>One frame of that length: Update, then LateUpdate.</summary>
	public static void Frame(GameObject obj, float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		obj.SendMessage("Update");
		obj.SendMessage("LateUpdate");
	}

	public static HUDFPS BuildHud(bool withGuiText)
	{
		return Build<HUDFPS>(h =>
		{
			if (withGuiText)
				h.gameObject.AddComponent<GUIText>();
		});
	}

	/// <summary>A display with its label, three medals and a progress bar.</summary>
	public static DisplayHandler BuildDisplay()
	{
		return Build<DisplayHandler>(d =>
		{
			d.textLabel = new GameObject("label").AddComponent<UILabel>();
			d.mELabel = Enumerable.Range(1, 3).Select(n => new GameObject("medal" + n).AddComponent<UITexture>()).ToArray();
			d.progressBar = new GameObject("progressBar").transform;
		});
	}

	/// <summary>The read-out with the OVR manager, two eye cameras with SSAO, bloom and tone mapping (HDR on), one display and a sky material.</summary>
	public static PerformanceDisplayHandlers BuildPerformance()
	{
		DisplayHandler display = BuildDisplay();
		return Build<PerformanceDisplayHandlers>(p =>
		{
			p.handler = new[] { display };
			p.myManager = new GameObject("OVRManager").AddComponent<OVRManager>();
			p.oCamCon = new GameObject("OVRCameraRig").AddComponent<OVRCameraRig>();
			p.skyMat = new Material { name = "Sky" };
			p.myCam = new[] { "LeftEyeAnchor", "RightEyeAnchor" }.Select(eye =>
			{
				Camera cam = new GameObject(eye).AddComponent<Camera>();
				cam.gameObject.AddComponent<SSAOEffect>();
				cam.gameObject.AddComponent<FastBloom>();
				cam.gameObject.AddComponent<Tonemapping>();
				cam.hdr = true;
				return cam;
			}).ToArray();
		});
	}

	/// <summary>One frame in which the key, if any, is pressed and released.</summary>
	public static void KeyFrame(GameObject obj, float deltaTime, KeyCode? key)
	{
		if (key.HasValue)
		{
			Input.keysDown.Add(key.Value);
			Input.keysUp.Add(key.Value);
		}
		Frame(obj, deltaTime);
		Input.keysDown.Clear();
		Input.keysUp.Clear();
	}

	public static ParkourScript1CS BuildParkour()
	{
		Screen.width = 1280;
		Screen.height = 800;
		return Build<ParkourScript1CS>(p => p.mySkin = new GUISkin());
	}

	/// <summary>An AudioSource and three clips.</summary>
	public static PlayAudio BuildPlayAudio()
	{
		return Build<PlayAudio>(p =>
		{
			p.gameObject.AddComponent<AudioSource>();
			p.myClip = new[] { new AudioClip { name = "song1" }, new AudioClip { name = "song2" }, new AudioClip { name = "song3" } };
		});
	}

	/// <summary>A particle system named Fire with an AudioSource holding the clip fire.</summary>
	public static FireParticleCS BuildFireParticle()
	{
		ParticleSystem particle = new GameObject("Fire").AddComponent<ParticleSystem>();
		particle.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "fire" };
		return Build<FireParticleCS>(f => f.myParticle = particle);
	}

	/// <summary>A renderer with the materials Arrow and Shaft; myMat ArrowOn, offMat ArrowOff.</summary>
	public static ArrowMatActivateCS BuildArrowMat()
	{
		return Build<ArrowMatActivateCS>(a =>
		{
			a.gameObject.AddComponent<Renderer>().materials = new[] { new Material { name = "Arrow" }, new Material { name = "Shaft" } };
			a.myMat = new Material { name = "ArrowOn" };
			a.offMat = new Material { name = "ArrowOff" };
		});
	}

	public static ArrowMatrixAnimateCS BuildArrowMatrix()
	{
		return Build<ArrowMatrixAnimateCS>(a => a.myMat = new Material { name = "ArrowMatrix" });
	}

	public static CharacterAnimatorCS BuildCharacterAnimatorCS()
	{
		return Build<CharacterAnimatorCS>(c => c.myAnim = c.gameObject.AddComponent<Animator>());
	}

	public static CharacterAnimato BuildCharacterAnimato()
	{
		return Build<CharacterAnimato>(c => c.gameObject.AddComponent<Animator>());
	}
}
