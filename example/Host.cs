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

	/// <summary>One physics step (0.02 s) later, a hit at that relative speed, touching one collider with that tag.</summary>
	public static void Hit(GameObject body, float speed, string colliderTag = "Untagged")
	{
		Time.time += 0.02f;
		Collider touched = new GameObject("chassis").AddComponent<Collider>();
		touched.tag = colliderTag;
		Collision hit = new Collision();
		hit.relativeVelocity = new Vector3(0, 0, speed);
		hit.contacts = new[] { new ContactPoint { thisCollider = touched } };
		body.SendMessage("OnCollisionEnter", hit);
	}
}
