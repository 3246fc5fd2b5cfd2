/*
 * Same one-shot grid path search as in Awake below, run over a 256×256 map taken from the red
 * channel of someTexture and painted into outTexture. Each pixel becomes a Coord whose cost starts
 * as the texture value and is lowered to a path cost when submitNode reaches it more cheaply and
 * queues it in openlist, a SortedList expanded from its smallest key. Popping the fixed goal ends
 * the search; its parent links are then drawn in white back to the start. Node is a separate cell
 * type that holds an explicit neighbour list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AstarNode : MonoBehaviour {
	public Texture2D someTexture;

	public Texture2D outTexture;
	
	/// <summary>
	/// Keys are priorities from submitNode, values Coord entries; duplicates of one cell may sit
	/// here, and a stale one is just expanded again at its current cost.
	/// </summary>
	private SortedList openlist = new SortedList();

	
	/// <summary>
	/// A separate object from pix2d[254][128], so neighbours of the start get it as parent and the
	/// path walk stops on it.
	/// </summary>
	private Coord startKnoten = new Coord();
	private Coord zielKnoten = new Coord();
	/// <summary>
	/// Keeps a null parent unless the goal is popped, so no path is drawn if the search fails.
	/// </summary>
	private Coord finalNode = new Coord();
	
	private Coord curNode = new Coord();
	
	public Coord[][] pix2d;
	public int[] pixmap;

		
	private bool stillSearching;
	
	private int curPos;
	private int i, j;
	
	private int curCol;
	private int nuCol;
	
	List<Coord> nuOpen = new List<Coord>();

	/// <summary>
	/// Static, hence reset in Awake; it counts accepted lowerings, caps the loop and separates keys
	/// that would otherwise tie.
	/// </summary>
	private static int rCounter = 0 ; //debug	

	/// <summary>
	/// Largest popped cost, used as the top of the output colour gradient.
	/// </summary>
	private int colHighest = 0;
	
	Color anyCol = new Color();
	
	float startTime;
	float endTime;
		
	void Start () {
		
	}
		
	void Awake () {
		
		Debug.Log(someTexture.GetPixel(0, 50).r);
		Debug.Log(Time.realtimeSinceStartup);
		
		pix2d = new Coord[260][];
		
		for (i = 0; i < pix2d.Length; i++) {
		    pix2d[i] = new Coord[260];
		}
		
		
		for (i = 0; i < 256; i++) {
			for (j = 0; j < 256; j++) {
				
				Coord anyCoord = new Coord();
				
				anyCoord.x = i;
				anyCoord.y = j;
				anyCoord.parent = null;
				// Output is written at (i, j), so the result appears turned 180 degrees from the
				// input picture.
				anyCoord.cost = (int) (someTexture.GetPixel(255 - i, 255 - j).r * 1000000000); //somehow mirrored
				
				pix2d[i][j] = anyCoord;
			}
		}
					
		
		//debug counter
		rCounter = 0;
		
		stillSearching = false;
		
		
		
		startKnoten.x = 254;
		startKnoten.y = 128;
		startKnoten.cost = 0;
	
		zielKnoten.x = 3;
		zielKnoten.y = 30;
		zielKnoten.cost = 1000000000; //need to find shortest curNode.way		
		
		// The key 1,000,000 equals the start cost set just below.
		openlist.Add(1000000, startKnoten); 
		

		// The search starts only when the start pixel has cost above 1.
		if (pix2d[startKnoten.x][startKnoten.y].cost > 1) {
			
			pix2d[startKnoten.x][startKnoten.y].cost = 1000000;

			stillSearching = true;
			
			((Coord) openlist.GetByIndex(0)).cost = 1000000; // setting start cost 

		}
		
		startTime = Time.realtimeSinceStartup;
		// Worked: the k-th step from the start costs (k + 1) × 1,000,000, and a cell is accepted
		// only while that is below its texture cost, so brighter red permits longer paths through
		// it.
		while(stillSearching && rCounter < 1000000) {
			
			if(openlist.Count < 1) { // no path found
				stillSearching = false;
			} else { 
			
				// Index 0 of a SortedList is the smallest key, the lowest combined cost and
				// distance.
				curNode = (Coord) openlist.GetByIndex(0);
				

				openlist.RemoveAt(0);
				
				
				// The goal is checked when popped, not when queued.
				if (stillSearching && curNode.x == zielKnoten.x && curNode.y == zielKnoten.y) {
					stillSearching = false;
					finalNode = curNode;
					
				} else {
	
					
					curCol = curNode.cost;
					colHighest = Mathf.Max(curCol, colHighest);
						
					if(curCol > 255) {
					
					
						// checking neighbours
						
						nuCol = curCol + 1000000;
						
						submitNode(curNode, nuCol, 1, 0);
						submitNode(curNode, nuCol, -1, 0);
						
						submitNode(curNode, nuCol, 0, 1);
						submitNode(curNode, nuCol, 0, -1);
						
						
					}
					
				}
				
			}
			
		}
		
		endTime = Time.realtimeSinceStartup;

		Debug.Log("startZeit " + startTime);
		Debug.Log("endZeit " + endTime);
		
		
		Debug.Log("Rechenzeit " + (endTime - startTime));
		
		
		// False means goal found or queue empty; true means the 1,000,000 cap stopped the search.
		Debug.Log(stillSearching.ToString());
		
		
		for (i = 0; i < openlist.Count; i++) {
		}
		for (i = 0; i < nuOpen.Count; i++) {
		}
		
		Debug.Log("rCounter " + rCounter);
		
		
		for (i = 0; i < 256; i++) {
		}
		
		//showing it all..
		
		for (i = 0; i < 256; i++) {
			for (j = 0; j < 256; j++) {

				var tmpcolor = pix2d[i][j].cost;
				
				// Only the start pixel holds exactly 1,000,000.
				if(tmpcolor == 1000000) {
					anyCol = new Color(1, 1, 1, 1);
				} else if(i == zielKnoten.x && j == zielKnoten.y) { 
					anyCol = new Color(1, 1, 1, 1);
				} else if (tmpcolor >= 1000000000) { //opened but not closed
					anyCol = new Color(0.5f, 0.5f, 0.5f, 1);
				} else if(tmpcolor > 256) { //closed and minimal cost is set
					// Colour runs from blue at the start cost to red at colHighest; untouched
					// texture values above 256 also land here.
					var colQot = ((float)(pix2d[i][j].cost - 1000000) / (float)(colHighest - 1000000)) ;
					anyCol = new Color(colQot, 0.3f * (tmpcolor % 500000 == 0 ? 1 : 0), 1 - colQot, 1);
					
				} else { // unused areas - reading the file
					// Example: cost 0 paints black.
					var anyGrey = Mathf.Min((float)pix2d[i][j].cost, 256) / 256 ;//limiting brightness because of "small" number
					
					anyCol = new Color(anyGrey, anyGrey, anyGrey, 1);
				}
				
				
				outTexture.SetPixel( i, j, anyCol);
				
			}
		}
		anyCol = new Color(1,1,1,1);
		
		
		//successing closed nodes to start -- ending
		float debugCostsWay = 0;
		// The walk stops at the start entry, whose parent is null, so it leaves the start pixel as
		// painted above.
		while(finalNode.parent != null) {
			

			outTexture.SetPixel( finalNode.x, finalNode.y, anyCol);
			
			// Counts 1 for a step sharing an axis with its parent, √2 otherwise.
			if(finalNode.x == finalNode.parent.x || finalNode.y == finalNode.parent.y) {
				debugCostsWay ++;
			} else {
				debugCostsWay += Mathf.Sqrt(2);
			}
			finalNode = finalNode.parent;
			
		}
		
		Debug.Log("WayCosts " + debugCostsWay.ToString());
		Debug.Log("colHighest" + colHighest.ToString());
		
		outTexture.Apply();
		
    }
	
	void submitNode(Coord curNode, int nuCol, int deltaX, int deltaY) { //lot of shariables just to forward down
	
		// Neighbours outside the 256x256 map are skipped.
		if(curNode.x + deltaX < 0 || curNode.x + deltaX > 255 || curNode.y + deltaY < 0 || curNode.y + deltaY > 255) {
			return;
		}
		Coord tmp = pix2d[curNode.x + deltaX][curNode.y + deltaY];
					
		// Requiring a strictly lower cost stops cells from being queued again at equal cost.
		if(tmp.cost > nuCol) { // accepting better cost
			
			
			rCounter++;
			
			
			tmp.parent = curNode;
			tmp.cost = nuCol;
			
			
			var distanceTarget = Mathf.Sqrt(
				Mathf.Pow(zielKnoten.x - tmp.x, 2) +
				Mathf.Pow(zielKnoten.y - tmp.y, 2)
			);
									
			
			// The distance term weighs 1,100,000 per unit against 1,000,000 per step, so cells
			// nearer the goal tend to sort first.
			openlist.Add(nuCol + rCounter + (int)( distanceTarget*11) * 100000, tmp);
			
			
		}
	}
	
	/// <summary>
	/// Grid cell: x and y index pix2d, cost is first the texture value then the path cost, parent
	/// links back toward the start.
	/// </summary>
	public class Coord 
	 {
         public int x;
         public int y;
         
         public int cost;
         
         public Coord parent;
         
         public Coord() {
			x = 0;
			y = 0;
			
			cost = 0;
			
			parent = null;
			
         }
      }
	
	// new approach using node structure
	
	
	public class Node {
        /// <summary>
        /// Node holds position, cost and parent like Coord, plus its own neighbour list.
        /// </summary>
        public int x;
        public int y;
        public int cost;
        public Node parent;
        public List<Node> neighbor;

        /// <summary>
        /// Both constructors create an empty neighbour list, so neighbor is never null after
        /// construction.
        /// </summary>
        public Node() {
            x = 0;
            y = 0;
            cost = 0;
            parent = null;
            neighbor = new List<Node>();
        }
		
        public Node(int x, int y, int cost) {
            this.x = x;
            this.y = y;
            this.cost = cost;
            parent = null;
            neighbor = new List<Node>();
        }
    }
	
}
