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

	/// <summary>One physics step (0.02 s) later, a hit (or with OnCollisionStay, a press) at that relative speed, touching one collider with that tag.</summary>
	public static void Hit(GameObject body, float speed, string colliderTag = "Untagged", string message = "OnCollisionEnter")
	{
		Time.time += 0.02f;
		Collider touched = new GameObject("chassis").AddComponent<Collider>();
		touched.tag = colliderTag;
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
}
