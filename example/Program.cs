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
		Console.WriteLine("unknown script: " + args[0]);
		return 2;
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
		ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(args[1]), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
		Texture2D map = new Texture2D(image.Width, image.Height);
		for (int y = 0; y < image.Height; y++)
			for (int x = 0; x < image.Width; x++)
			{
				int at = 4 * (x + (image.Height - 1 - y) * image.Width);
				map.SetPixel(x, y, new Color(image.Data[at] / 255f, image.Data[at + 1] / 255f, image.Data[at + 2] / 255f, image.Data[at + 3] / 255f));
			}
		Texture2D outTexture = Host.RunTextureScript(args[0], map);
		byte[] data = new byte[4 * 256 * 256];
		for (int y = 0; y < 256; y++)
			for (int x = 0; x < 256; x++)
			{
				Color c = outTexture.GetPixel(x, y);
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

	static int CrashCase(string[] args)
	{
		GameObject body = Host.BuildCrash(args[0]);
		foreach (string speed in args.Skip(1))
		{
			Console.WriteLine("hit at " + speed);
			Host.Hit(body, float.Parse(speed, CultureInfo.InvariantCulture));
		}
		return 0;
	}

	static byte ToByte(float value)
	{
		return (byte)Math.Round(255 * Math.Max(0f, Math.Min(1f, value)));
	}
}
