/*
 * Builds a visibility graph over a 256×256 obstacle map read from someTexture and searches it for
 * a shortest path between two fixed nodes. ComputeTexture copies the red channel into the static
 * pixmap and covers runs of zero pixels with rectangles. Their corners become nodes, linked along
 * the rectangle edges and across unobstructed sight lines, and the start and goal nodes are joined
 * to the corners they can see. AstarNode then runs a best-first search keyed on cost plus
 * straight-line distance to the goal, storing cost and parent in the nodes. Awake draws the
 * resulting chain, and paintOut copies pixmap into outTexture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class visgraph : MonoBehaviour {
	public Texture2D someTexture;
	public Texture2D outTexture;
	/// <summary>
	/// Indexed as x + y*256. Values 0 to 255 are grey levels, 255 also marks the border and covered
	/// pixels, and drawn lines overwrite cells with their colour.
	/// </summary>
	public static int[] pixmap;
	/// <summary>
	/// Static because the static NoIntersectionWithObstacles reads it.
	/// </summary>
	public static List<RecPoints> obstpoints;
	public List<Rectangle> obstacle;
	public int testInt;
	/// <summary>
	/// Cost 0 makes this the search origin.
	/// </summary>
	Node startKnoten = new Node(254,128,0);
	/// <summary>
	/// The goal starts at the same 1000000 "unreached" cost as the corners, so the first real path
	/// to it passes the relaxation test.
	/// </summary>
	Node zielKnoten = new Node(3,30,1000000);
	public struct Coord {
		public int x;
		public int y;
		public Coord(int x, int y) { this.x = x; this.y = y; }

	}
	Color anyCol = new Color();
	public class Node {
		public int x;
		public int y;
		public float cost;
		public Node parent;
		public List<Node> neighbor;
		public Node() {
			this.x = 0;
			this.y = 0;
			this.cost = 0;
			this.parent = null;
			this.neighbor = new List<Node>();
		}
		public Node(int x, int y, int cost) {
			this.x = x;
			this.y = y;
			this.cost = cost;
			this.parent = null;
			this.neighbor = new List<Node>();
		}
	}
	bool stillSearching;
	/// <summary>
	/// i and j are fields reused as loop counters by ComputeTexture's loops.
	/// </summary>
	int curPos,i,j,curCol, nuCol;
	int rCounter;
	int colHighest;
	public struct Line {
		public Coord begin;
		public Coord end;
		public Line(int x1, int y1, int x2, int y2) {
			this.begin = new Coord(x1, y1);
			this.end = new Coord(x2, y2);
		}
		public Line(Coord c1, Coord c2) {
			this.begin = c1;
			this.end = c2;
		}
		public Line(Node c1, Node c2) {
			this.begin = new Coord(c1.x, c1.y);
			this.end = new Coord(c2.x, c2.y);
		}
	}
	public struct Rectangle {
		public int x;
		public int y;
		public int width;
		public int height;
		public Rectangle(int x, int y, int width, int height) { 
			this.x = x; 
			this.y = y; 
			this.width = width; 
			this.height = height; 
		}
	}
	/// <summary>
	/// Corner order is (x,y), (x+w,y), (x,y+h), (x+w,y+h), so index bit 1 means the bottom edge and
	/// bit 0 the right edge. The outward tests in ComputeTexture depend on this order.
	/// </summary>
	public struct RecPoints {
		public Node[] node;
		public Line[] line;
		public RecPoints(Node r1, Node r2, Node r3, Node r4, Line l1, Line l2, Line l3, Line l4) { 
			this.node = new Node[4];
			this.node[0] = r1;
			this.node[1] = r2;
			this.node[2] = r3;
			this.node[3] = r4;
			this.line = new Line[4];
			this.line[0] = l1;
			this.line[1] = l2;
			this.line[2] = l3;
			this.line[3] = l4;
		}
	}

	// Use this for initialization
	void Start () {
	}
	void Awake () {
		// The graph must be built before the search, and the search must finish before its parent
		// chain can be drawn.
		ComputeTexture(someTexture);
		AstarNode();
		Node curNode = zielKnoten;
		int j = 0;
		// Follows parent links from goal back to start, if the goal was reached; the 10000 cap stops
		// an endless loop if the links form a cycle.
		while (curNode.parent != null && (curNode.x != startKnoten.x || curNode.y != startKnoten.y) && j < 10000) {
			// The path value 110 is written after the graph edges (150), so the path stays visible
			// on top of them.
			drawLine(new Line(curNode,curNode.parent),110);
			curNode = curNode.parent;
			j++;
		}
		paintOut(zielKnoten);
		
	}
	float startTime;
	float endTime;

	public class NodeComp : IComparer<Node> {
		public int Compare(Node x, Node y) {
			return x.cost.CompareTo(y.cost);
		}
	}
	
	/// <summary>
	/// Keyed by integer priority; GetByIndex(0) is the smallest key. Because a duplicate key would
	/// throw, submitNode makes keys distinct.
	/// </summary>
	SortedList openlist = new SortedList();
	void AstarNode() {
		
		startTime = Time.realtimeSinceStartup;
		bool initSearching = true;
		int max = 1000000000;
		this.rCounter = 0;
		this.openlist.Add(0,startKnoten);
		// Once the goal is popped, max becomes its cost, and popping continues only while the
		// front node's cost is lower. rCounter caps the total number of relaxations at 200000.
		while((initSearching || (this.openlist.Count > 0 && ((Node)this.openlist.GetByIndex(0)).cost < max)) && this.rCounter < 200000) {
			if (openlist.Count < 1) {
				initSearching = false;
				continue;
			} else {
				Node curPos = (Node)openlist.GetByIndex(0);
				openlist.RemoveAt(0);

				// The goal is not expanded.
				if(curPos.x == zielKnoten.x && curPos.y == zielKnoten.y ) {
					initSearching = false;
					max = (int)curPos.cost;
				} else {
					// A node that is improved again is queued again. Its older entry stays in the
					// list and is expanded later with the node's current cost.
					foreach(Node newNode in curPos.neighbor) {
						submitNode(curPos, newNode);
					}
				}
			}
		}
		endTime = Time.realtimeSinceStartup;	
		Debug.Log("startZeit " + startTime);
		Debug.Log("endZeit " + endTime);
		Debug.Log ("Rechenzeit astar " + (endTime-startTime));
		Debug.Log ("rCounter: " + rCounter);
	}
	void submitNode(Node curNode, Node newNode) {
		float dist = Mathf.Sqrt(Mathf.Pow(curNode.x-newNode.x,2) + Mathf.Pow(curNode.y-newNode.y,2));
		// Relaxation: this accepts only a strictly shorter Euclidean path through curNode.
		if (newNode.cost > curNode.cost + dist) {
			this.rCounter++;
			newNode.cost = curNode.cost + dist;
			newNode.parent = curNode;
			float distToEnd = Mathf.Sqrt(Mathf.Pow(zielKnoten.x-newNode.x,2) + Mathf.Pow(zielKnoten.y-newNode.y,2));
			// The priority is cost plus remaining distance at 0.1 resolution, with rCounter
			// breaking ties in insertion order. For example, 12.3 + 40.05 gives 523, so the key is
			// 104600000 + rCounter. Keys stay within int range while the scaled priority is below
			// 10737.
			this.openlist.Add((int)((newNode.cost + distToEnd)*10)*200000+rCounter,newNode);
		}
	}
	void ComputeTexture(Texture2D someTexture) {
		Debug.Log (Time.realtimeSinceStartup);
		obstpoints = new List<RecPoints>();
		obstacle = new List<Rectangle>();
		List<Line> obstlines = new List<Line>();
		List<Line> intlines = new List<Line>();
		List<Line> freelines = new List<Line>();
		List<Node> obstpointlist = new List<Node>();

		// Cells are indexed as x + y*256.
		pixmap = new int[256*256 + 10];
		
		for (int x = 0; x < 256; x++) {
			for (int y = 0; y < 256; y++) {
				// The 255 border stops the run scans below from leaving the map.
				if(x == 0 || y == 0 || x == 255 || y == 255) {
					pixmap[x + y*256] = 255;
				} else {
					// The source is read flipped on both axes, with red scaled to 0–255 and
					// truncated; only exact zero counts as an obstacle.
					pixmap[x + y*256] = (int)(someTexture.GetPixel(255-x,255-y).r*255);
				}
			}
		} 
		startTime = Time.realtimeSinceStartup;

		// hindernis recteckmodellierung
		for (int x = 0; x < 256; x++) {
			for (int y = 0; y < 256; y++) {
				if(pixmap[x + y*256] < 1) {
					int Ex = x;
					int Ey = y;
					
					// The scan extends right along row y, then down along column Ex only. For
					// example, zero pixels at x 10..14 on row 20 with column 14 zero down to row
					// 25 give Rectangle(10,20,4,5).
					while (pixmap[(Ex+1) + Ey*256] < 1) {
						Ex++;
					}
					while(pixmap[Ex + (Ey+1)*256] < 1) {
						Ey++;
					}
					
					obstacle.Add(new Rectangle(x,y,Ex-x,Ey-y));

					// im Pixmap auf 255 setzen
					for(i = x; i <= Ex; i++) {
						for(j = y; j <= Ey; j++) {
							pixmap[i+j*256] = 255;
						}
					}
				}
			}
		}
		
		foreach (Rectangle o in obstacle) {
			
			Line l1 = new Line(o.x,o.y,o.x+o.width,o.y);
			Line l2 = new Line(o.x,o.y+o.height,o.x+o.width,o.y+o.height);
			Line l3 = new Line(o.x,o.y,o.x,o.y+o.height);
			Line l4 = new Line(o.x+o.width,o.y,o.x+o.width,o.y+o.height);
			obstlines.Add(l1);
			obstlines.Add(l2);
			obstlines.Add(l3);
			obstlines.Add(l4);
			
			Node n1 = new Node(o.x,o.y,1000000);
			Node n2 = new Node(o.x+o.width,o.y,1000000);
			Node n3 = new Node(o.x,o.y+o.height,1000000);
			Node n4 = new Node(o.x+o.width,o.y+o.height,1000000);
			// Each corner is linked to its two neighbours along the rectangle's edges.
			n1.neighbor.Add(n2);
			n1.neighbor.Add(n3);
			n2.neighbor.Add(n1);
			n2.neighbor.Add(n4);
			n3.neighbor.Add(n1);
			n3.neighbor.Add(n4);
			n4.neighbor.Add(n2);
			n4.neighbor.Add(n3);
			obstpoints.Add (new RecPoints(n1, n2, n3, n4, l1,l2,l3,l4));
			obstpointlist.Add(n1);
			obstpointlist.Add(n2);
			obstpointlist.Add(n3);
			obstpointlist.Add(n4);
		}
				
		for(i = 0; i < obstpoints.Count; i++) { 
			for(j = i+1; j < obstpoints.Count; j++) {
				for(int k = 0; k < 4; k++) {
					for(int l = 0; l < 4; l++) {
						// A corner pairs with another point only if that point lies on the outer
						// side of one of the corner's edges: above for top corners, below for
						// bottom, left for left and right for right. The next test applies the
						// same rule from the other corner.
						if((k <= 1 && obstpoints[i].node[k].y > obstpoints[j].node[l].y) || (k >= 2 && obstpoints[i].node[k].y < obstpoints[j].node[l].y) || (k % 2 == 0 && obstpoints[i].node[k].x > obstpoints[j].node[l].x) || (k % 2 == 1 && obstpoints[i].node[k].x < obstpoints[j].node[l].x)) {
							if((l <= 1 && obstpoints[j].node[l].y > obstpoints[i].node[k].y) || (l >= 2 && obstpoints[j].node[l].y < obstpoints[i].node[k].y) || (l % 2 == 0 && obstpoints[j].node[l].x > obstpoints[i].node[k].x) || (l % 2 == 1 && obstpoints[j].node[l].x < obstpoints[i].node[k].x)) {
								Line curline = new Line(obstpoints[i].node[k],obstpoints[j].node[l]);
								// Rectangles i and j are skipped because intersectLines counts a
								// touch at the shared corner as a hit.
								bool curlineOK = NoIntersectionWithObstacles(curline, i, j);
								if(curlineOK) {
									intlines.Add(curline);
									obstpoints[i].node[k].neighbor.Add(obstpoints[j].node[l]);
									obstpoints[j].node[l].neighbor.Add(obstpoints[i].node[k]);

								}
								
							}
						}
					}
				}
			}
		}

		for(i = 0; i < obstpoints.Count; i++) { 
			for(j = 0; j < 4; j++) {
				// The start and goal nodes use the same outward test, skipping only rectangle i.
				if((j <= 1 && obstpoints[i].node[j].y > startKnoten.y) || (j >= 2 && obstpoints[i].node[j].y < startKnoten.y) || (j % 2 == 0 && obstpoints[i].node[j].x > startKnoten.x) || (j % 2 == 1 && obstpoints[i].node[j].x < startKnoten.x)) {
					Line curline = new Line(obstpoints[i].node[j],startKnoten);
					bool startKnotenOK = NoIntersectionWithObstacles(curline, i);
					if(startKnotenOK) {
						intlines.Add(curline);
						obstpoints[i].node[j].neighbor.Add(startKnoten);
						startKnoten.neighbor.Add(obstpoints[i].node[j]);
						
					}
				}
				if((j <= 1 && obstpoints[i].node[j].y > zielKnoten.y) || (j >= 2 && obstpoints[i].node[j].y < zielKnoten.y) || (j % 2 == 0 && obstpoints[i].node[j].x > zielKnoten.x) || (j % 2 == 1 && obstpoints[i].node[j].x < zielKnoten.x)) {
					Line curline = new Line(obstpoints[i].node[j],zielKnoten);
					bool zielKnotenOK = NoIntersectionWithObstacles(curline, i);
					if(zielKnotenOK) {
						intlines.Add(curline);
						obstpoints[i].node[j].neighbor.Add(zielKnoten);
						zielKnoten.neighbor.Add(obstpoints[i].node[j]);
						
					}
				}
			}
		}
		// Start and goal in plain sight of each other are joined directly.
		Line directLine = new Line(startKnoten,zielKnoten);
		// An index of -1 matches no rectangle, so every obstacle is checked.
		if(NoIntersectionWithObstacles(directLine, -1)) {
			intlines.Add(directLine);
			startKnoten.neighbor.Add(zielKnoten);
			zielKnoten.neighbor.Add(startKnoten);
		}
		// Each edge is stored at both ends and so is drawn twice. The outlines drawn afterwards
		// with 0 cover any edge that lies along them.
		foreach (RecPoints rp in obstpoints) {
			foreach (Node k in rp.node) {
				foreach (Node n in k.neighbor) {
					drawLine(new Line(n, k),150);
				}
			}
		}

		foreach (Line k in obstlines) {
				drawLine(k);
		}			
		
		Debug.Log("startConns: " + startKnoten.neighbor.Count);

		endTime = Time.realtimeSinceStartup;	
		Debug.Log("startZeit " + startTime);
		Debug.Log("endZeit " + endTime);
		Debug.Log ("Rechenzeit " + (endTime-startTime));
		Debug.Log ("obstlinecount: " + obstlines.Count + " connlinecount: " + intlines.Count + " freelinecount: " + freelines.Count);
		Debug.Log ("rCounter " + rCounter);
	}
	
	
	/// <summary>
	/// Values up to 256 become greys of value/256: outlines (0) show black, the path (110) darker
	/// than the edges (150), and free space (255) near white. Apply uploads all the pixels in one
	/// call.
	/// </summary>
	void paintOut (Node zielKnoten) {
		for (int y = 0; y < 256; y++) {
			for (int x = 0; x < 256; x++) {
				curCol = pixmap[x+y*256];
				
				if (curCol == 1000) {
					anyCol = new Color(1,1,1,1);
				} else if (x == zielKnoten.x && y == zielKnoten.y) {
					anyCol = new Color(1,1,1,1);
				} else if (curCol > 256) {

					float c = Mathf.Min(pixmap[x+y*256],256)/256f;
					anyCol = new Color(c,(curCol % 50)/50f,0,1);
				} else {
					float c = Mathf.Min(pixmap[x+y*256],256)/256f;
					anyCol = new Color(c,c,c);
				}
				outTexture.SetPixel(x,y,anyCol);
			}
		}
		outTexture.Apply();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Draws a rasterised line into pixmap; the 0.01 offset pushes halves upward before rounding. A
	/// zero-length line draws its one point.
	/// </summary>
	void drawLine(Line curline) {
		int xdif = curline.end.x - curline.begin.x;
		int ydif = curline.end.y - curline.begin.y;
		int lineX;
		int lineY;
		if (xdif == 0 && ydif == 0) {
			Debug.Log("Fehler!");
		}
		// Steps one pixel per unit along the longer axis and rounds the other coordinate. From
		// (0,0) to (4,2) this gives (0,0), (1,1), (2,1), (3,2), (4,2).
		if (Mathf.Abs(xdif) >= Mathf.Abs(ydif)) { //flacher
			for (int i = 0; i <= Mathf.Abs(xdif); i++) {
				lineX = curline.begin.x + i*(xdif/Mathf.Max(Mathf.Abs(xdif),1));
				lineY = curline.begin.y + (int)(Mathf.Round(0.01f+(ydif*i)/((float)Mathf.Max(Mathf.Abs(xdif),1))));
				// Endpoints must lie within the 256-wide map, because no bounds check is made.
				pixmap[lineX+lineY*256] = 0;
			}
		} else {
			for (int i = 0; i <= Mathf.Abs(ydif); i++) {
				lineY = curline.begin.y + i*(ydif/Mathf.Abs(ydif));
				lineX = curline.begin.x + (int)(Mathf.Round(0.01f+(xdif*i)/((float)Mathf.Abs(ydif))));
				pixmap[lineX + lineY*256] = 0;
			}
		}
	}
	/// <summary>
	/// Same rasteriser as the overload above, but it writes the given colour instead of 0.
	/// </summary>
	void drawLine(Line curline, int color) {
		int xdif = curline.end.x - curline.begin.x;
		int ydif = curline.end.y - curline.begin.y;
		int lineX;
		int lineY;
		if (xdif == 0 && ydif == 0) {
			Debug.Log("Fehler!");
		}
		if (Mathf.Abs(xdif) >= Mathf.Abs(ydif)) { //flacher
			for (int i = 0; i <= Mathf.Abs(xdif); i++) {
				lineX = curline.begin.x + i*(xdif/Mathf.Max(Mathf.Abs(xdif),1));
				lineY = curline.begin.y + (int)(Mathf.Round(0.01f+(ydif*i)/((float)Mathf.Max(Mathf.Abs(xdif),1))));
				pixmap[lineX+lineY*256] = color;
			}
		} else {
			for (int i = 0; i <= Mathf.Abs(ydif); i++) {
				lineY = curline.begin.y + i*(ydif/Mathf.Abs(ydif));
				lineX = curline.begin.x + (int)(Mathf.Round(0.01f+(xdif*i)/((float)Mathf.Abs(ydif))));
				pixmap[lineX + lineY*256] = color;
			}
		}
	}
	
	void drawLine(Node noda, Node nodb, int color) {
		int xdif = nodb.x - noda.x;
		int ydif = nodb.y - noda.y;
		int lineX;
		int lineY;
		if (xdif == 0 && ydif == 0) {
			Debug.Log("Fehler!");
		}
		if (Mathf.Abs(xdif) >= Mathf.Abs(ydif)) { //flacher
			for (int i = 0; i <= Mathf.Abs(xdif); i++) {
				// This overload divides by the absolute x difference directly, so two nodes at the
				// same point throw DivideByZeroException.
				lineX = noda.x + i*(xdif/Mathf.Abs(xdif));
				lineY = noda.y + (int)(Mathf.Round(0.01f+(ydif*i)/((float)Mathf.Abs(xdif))));
				pixmap[lineX+lineY*256] = color;
			}
		} else {
			for (int i = 0; i <= Mathf.Abs(ydif); i++) {
				lineY = noda.y + i*(ydif/Mathf.Abs(ydif));
				lineX = noda.x + (int)(Mathf.Round(0.01f+(xdif*i)/((float)Mathf.Abs(ydif))));
				pixmap[lineX + lineY*256] = color;
			}
		}
	}
	
	/// <summary>
	/// Tests whether two segments meet. It first checks that their bounding boxes overlap, then
	/// checks that the parametric numerators ua and ub lie between 0 and d on d's side of zero.
	/// Bounds are inclusive, so touching at an endpoint counts, while parallel segments (d == 0)
	/// never count.
	/// </summary>
	static bool intersectLines(Line a, Line b) {
		
		float dx1, dx2, dy1, dy2, dy3, dx3, d, ua, ub;
		float maxx1, minx2, maxx2, minx1, maxy1, miny2, maxy2, miny1;
		
		
		dx1 = a.end.x - a.begin.x;
		dx2 = b.begin.x - b.end.x;
		// Here minx1 ends up holding a's larger x and maxx1 its smaller x, and the check rejects
		// when a lies wholly left or right of b.
		if (dx1 < 0) {
			maxx1 = a.end.x;
			minx1 = a.begin.x;
		} else {
			minx1 = a.end.x;
			maxx1 = a.begin.x;
		}
		if (dx2 > 0) {
			if (minx1 < b.end.x || b.begin.x < maxx1) {
				return false;
			}
		} else {
			if (minx1 < b.begin.x || b.end.x < maxx1) {
				return false;
			}
		} 
		
		dy1 = a.end.y - a.begin.y;
		dy2 = b.begin.y - b.end.y;
		if (dy1 < 0) {
			maxy1 = a.end.y;
			miny1 = a.begin.y;
		} else {
			miny1 = a.end.y;
			maxy1 = a.begin.y;
		}
		if (dy2 > 0) {
			if (miny1 < b.end.y || b.begin.y < maxy1) {
				return false;
			}
		} else {
			if (miny1 < b.begin.y || b.end.y < maxy1) {
				return false;
			}
		} 
		
		dx3 = a.begin.x - b.begin.x;
		dy3 = a.begin.y - b.begin.y;
		
		ua = (dy2 * dx3) - (dx2 * dy3);
		d = (dy1 * dx2) - (dx1 * dy2);
		if (d > 0) {
			if (ua < 0 || ua > d) {
				return false;
			}
		} else {
			if (ua > 0 || ua < d) {
				return false;
			}
		}
		
		ub = (dx1 * dy3) - (dy1 * dx3);
		if (d > 0) {
			if (ub < 0 || ub > d) {
				return false;
			}
		} else {
			if (ub > 0 || ub < d) {
				return false;
			}
		}
		
		if (d == 0) {
			//Quasi-Intersection honorierung
			return false;
		}
		
		return true; 
	}
	
	static bool same_sign(float a, float b) {
		return a * b >= 0;
	}

	/// <summary>
	/// Returns false at the first edge it meets that belongs to a rectangle other than i or j.
	/// </summary>
	static bool NoIntersectionWithObstacles(Line curline, int i, int j) {
		for(int v = 0; v < obstpoints.Count; v++) {
			if(v != i && v != j) {
				foreach(Line l in obstpoints[v].line) {
					if(intersectLines(curline,l)) {
						return false;
					}
				}
			} 
		}
		return true;
	}
	static bool NoIntersectionWithObstacles(Line curline, int i) {
		for(int v = 0; v < obstpoints.Count; v++) {
			if(v != i) {
				foreach(Line l in obstpoints[v].line) {
					if(intersectLines(curline,l)) {
						return false;
					}
				}
			} 
		}
		return true;
	}
	

	/// <summary>
	/// Intersects the infinite lines through a and b using their slope-intercept forms, with slope
	/// 1e10 used for vertical lines. The crossing point counts if squared lengths show it lies
	/// within both segments, or if it equals an endpoint exactly.
	/// </summary>
	bool intersectLinesOld(Line a, Line b) {
		float ax1, ax2, bx1, bx2, mb, ma, ya, yb, ysec;
		float ay1, ay2, by1, by2;
		ax1 = a.begin.x;
		ay1 = a.begin.y;
		ax2 = a.end.x;
		ay2 = a.end.y;
		bx1 = b.begin.x;
		by1 = b.begin.y;
		bx2 = b.end.x;
		by2 = b.end.y;
		if (ax2-ax1 != 0) {
			ma = (ay2-ay1)/(ax2-ax1);
		}
		else {
			ma = 1e10f;
		}
		
		if (bx2-bx1 != 0) {
			mb = (by2-by1)/(bx2-bx1);
		}
		else {
			mb = 1e10f;
		}
		float m1, m2, x1, x2, y1, y2, det, xint, yint;
		bool intersected = false;
		m1 = ma;
		m2 = mb;
		x1 = -1;
		x2 = -1;
		y1 = ay1-ma*ax1;
		y2 = by1-mb*bx1;
		det = 1/(m1*x2 - m2*x1);
		xint = (x1*y2-x2*y1)*det;
		yint = (m2*y1-m1*y2)*det;
		
		if (Mathf.Pow(ax2-ax1,2)+Mathf.Pow(ay2-ay1,2) >= Mathf.Pow(ax2-xint,2)+Mathf.Pow(ay2-yint,2)+Mathf.Pow(xint-ax1,2)+Mathf.Pow(yint-ay1,2) && Mathf.Pow(bx2-bx1,2)+Mathf.Pow(by2-by1,2) >= Mathf.Pow(bx2-xint,2)+Mathf.Pow(by2-yint,2)+Mathf.Pow(xint-bx1,2)+Mathf.Pow(yint-by1,2)) {
			intersected = true;
		} 
		if (xint == ax1 && yint == ay1) {
			intersected = true;
		}
		if (xint == ax2 && yint == ay2) {
			intersected = true;
		}
		if (xint == bx1 && yint == by1) {
			intersected = true;
		}
		if (xint == bx2 && yint == by2) {
			intersected = true;
		}
		return intersected;
	}
}
