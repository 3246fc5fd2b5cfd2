using System.Linq;
using UnityEngine;
using Xunit;

public class TexturePathTests
{
	// A block from y 20 to 235 at x 120..135: the straight way from the start (254,128) to the goal (3,30) is shut.
	static readonly int[] Wall = { 120, 20, 16, 216 };

	static int[] WhiteRows(Texture2D painted, int x)
	{
		return Enumerable.Range(0, 256).Where(y => painted.GetPixel(x, y).Equals(new Color(1, 1, 1))).ToArray();
	}

	[Fact]
	public void FirstscriptPaintsStepCountsRoundTheWall()
	{
		Texture2D painted = null;
		string printed = Run.Printed(() => painted = Host.RunTextureScript("firstscript", Run.Map(Wall)));
		Assert.Contains("rCounter 372", printed);
		// Left of the wall the flood has come 351 steps round its upper end, not 135 straight through.
		Color behindWall = painted.GetPixel(119, 128);
		Assert.Equal(351 / 1024f, behindWall.r, 4);
		Assert.Equal(1 / 50f, behindWall.g, 4);
	}

	[Theory]
	[InlineData("dijkstra", "rCounter 372")]
	[InlineData("DijkstraDistance", "WayCosts 371")]
	[InlineData("DijkstraOct", "WayCosts 300.70578")]
	[InlineData("DijkstraOctLink", "WayCosts 300.70578")]
	[InlineData("DijkstraQuadLink", "WayCosts 371")]
	[InlineData("Astar", "WayCosts 371")]
	[InlineData("AstarNode", "WayCosts 371")]
	[InlineData("AstOct", "WayCosts 311.2499")]
	public void SearchPaintsRouteRoundTheWall(string script, string logged)
	{
		Texture2D painted = null;
		string printed = Run.Printed(() => painted = Host.RunTextureScript(script, Run.Map(Wall)));
		Assert.Contains(logged, printed);
		int[] crossing = WhiteRows(painted, 128);
		Assert.NotEmpty(crossing);
		Assert.All(crossing, y => Assert.True(y < 20 || y > 235));
	}

	[Theory]
	[InlineData("firstscript", "rCounter 350")]
	[InlineData("dijkstra", "rCounter 350")]
	[InlineData("DijkstraDistance", "WayCosts 409")]
	[InlineData("DijkstraOct", "WayCosts 321.718")]
	[InlineData("DijkstraOctLink", "WayCosts 321.718")]
	[InlineData("DijkstraQuadLink", "WayCosts 409")]
	[InlineData("Astar", "WayCosts 409")]
	[InlineData("AstarNode", "WayCosts 409")]
	[InlineData("AstOct", "WayCosts 338.12003")]
	public void BrightBorderIsSearchedWithoutLeavingTheMap(string script, string logged)
	{
		// No dark border, and a wall at x 120..135 open only at y 95 and in the border row y 255.
		// Turned by 180°, the way along the border row is the shorter one; firstscript and dijkstra read it unturned and go through y 95.
		string printed = Run.Printed(() => Host.RunTextureScript(script, Run.Map(false, new[] { 120, 0, 16, 95 }, new[] { 120, 96, 16, 159 })));
		Assert.Contains(logged, printed);
	}

	[Theory]
	[InlineData("DijkstraDistance")]
	[InlineData("DijkstraOct")]
	[InlineData("DijkstraQuadLink")]
	[InlineData("DijkstraOctLink")]
	public void DrawnCostGrowsOneStepPerCell(string script)
	{
		Texture2D painted = null;
		Run.Printed(() => painted = Host.RunTextureScript(script, Run.Map(Wall)));
		// One and two straight steps from the start (254,128), off the route: red is the cost past the start's.
		Assert.Equal(2 * painted.GetPixel(254, 129).r, painted.GetPixel(254, 130).r, 5);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void VisgraphRouteReachesTheStart(int wallWidth)
	{
		// With no wall start and goal see each other; a wall one pixel wide has corners of no length.
		int[][] blocks = wallWidth == 0 ? new int[0][] : new[] { new[] { 120, 20, wallWidth, 216 } };
		Texture2D painted = null;
		Run.Printed(() => painted = Host.RunTextureScript("visgraph", Run.Map(blocks)));
		Assert.Equal(110 / 256f, painted.GetPixel(254, 128).r);
	}

	[Fact]
	public void VisgraphRouteRunsFromCornerToCorner()
	{
		Texture2D painted = null;
		string printed = Run.Printed(() => painted = Host.RunTextureScript("visgraph", Run.Map(Wall)));
		Assert.Contains("startConns: 2", printed);
		int[] route = Enumerable.Range(0, 256).Where(y => painted.GetPixel(128, y).r == 110 / 256f).ToArray();
		Assert.Equal(new[] { 20 }, route);
	}

	public static readonly TheoryData<string> GridScripts = new TheoryData<string> { "firstscript", "dijkstra", "DijkstraDistance", "DijkstraOct", "DijkstraOctLink", "DijkstraQuadLink", "Astar", "AstarNode", "AstOct" };

	[Theory]
	[MemberData(nameof(GridScripts))]
	public void WallPixelsAreNeverEntered(string script)
	{
		// A full-height wall with a two-pixel gap at y 127..128: the flood and the route must squeeze through it.
		int[] below = { 120, 1, 16, 126 }, above = { 120, 129, 16, 126 };
		Texture2D painted = null;
		Run.Printed(() => painted = Host.RunTextureScript(script, Run.Map(below, above)));
		for (int x = 120; x < 136; x++)
			for (int y = 1; y < 255; y++)
				if (y < 127 || y > 128)
					Assert.Equal(new Color(0, 0, 0), painted.GetPixel(x, y));
		Assert.NotEqual(new Color(0, 0, 0), painted.GetPixel(119, 128));
	}

	[Theory]
	[MemberData(nameof(GridScripts))]
	public void UnreachableGoalPaintsNoRoute(string script)
	{
		Texture2D painted = null;
		Run.Printed(() => painted = Host.RunTextureScript(script, Run.Map(new[] { 120, 1, 16, 254 })));
		// Only the start and the goal themselves may be white.
		int white = Enumerable.Range(0, 256).Sum(x => WhiteRows(painted, x).Length);
		Assert.True(white <= 2, white + " white pixels");
	}

	[Fact]
	public void VisgraphLinksCornersOfTwoRectangles()
	{
		string printed = Run.Printed(() => Host.RunTextureScript("visgraph", Run.Map(new[] { 60, 20, 16, 216 }, new[] { 180, 20, 16, 216 })));
		Assert.Contains("obstlinecount: 8 connlinecount: 8", printed);
	}
}
