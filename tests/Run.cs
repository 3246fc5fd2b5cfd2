using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reads a run as a person would: what the scripts and the engine printed.</summary>
static class Run
{
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	/// <summary>A white 256x256 map with a dark border and dark blocks (x, y, width, height), the same turned by 180° when the blocks are.</summary>
	public static Texture2D Map(params int[][] blocks)
	{
		return Map(true, blocks);
	}

	/// <summary>The same, with the dark border only if border is true.</summary>
	public static Texture2D Map(bool border, params int[][] blocks)
	{
		Texture2D map = new Texture2D(256, 256);
		for (int x = 0; x < 256; x++)
			for (int y = 0; y < 256; y++)
			{
				bool dark = border && (x == 0 || y == 0 || x == 255 || y == 255);
				foreach (int[] b in blocks)
					dark |= x >= b[0] && x < b[0] + b[2] && y >= b[1] && y < b[1] + b[3];
				map.SetPixel(x, y, dark ? new Color(0, 0, 0) : new Color(1, 1, 1));
			}
		return map;
	}
}
