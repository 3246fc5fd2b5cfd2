// The host's part: builds what a scene would hold for a script, sends the engine's messages in the engine's order and hands back what came out.
using System;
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
}
