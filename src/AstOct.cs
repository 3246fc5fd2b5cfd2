/*
 * Runs a best-first grid search once in Awake over a 256x256 cost map taken from someTexture's red
 * channel, going from a fixed start to a fixed goal, then paints the costs and the path into
 * outTexture. Awake pops the lowest key from openlist, and submitNode relaxes the eight
 * neighbours, writing cost and parent into the shared pix2d cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AstOct : MonoBehaviour {
	
	public class Coord {
		// 32bit Move costs
		public int x;
		public int y;
		public int cost;
		public Coord parent;
		public Coord() {
			x=0;
			y=0;
			cost=0;
			parent=null;
		}
	}

	public Texture2D someTexture;
	public Texture2D outTexture;
	public int[] pixmap;
	public Coord[][] pix2d;
	
	private bool stillSearching;
	private int curPos;
	private int i;
	private int j;
	private int curCol;
	private int nuCol;
	private static int rCounter;
	private int colHighest;
	private float startTime;
	private float endTime;
	
	private SortedList openlist = new SortedList();
	Coord startKnoten = new Coord();
	Coord zielKnoten = new Coord ();
	Coord finalNode = new Coord();
	Coord curNode = new Coord();
	List<Coord> nuOpen = new List<Coord>();
	Color anyCol = new Color();
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Awake() {
		
		Debug.Log (someTexture.GetPixel(0,50).r);
		Debug.Log (Time.realtimeSinceStartup);

		pix2d = new Coord[260][];

		for (i=0; i<pix2d.Length; i++) {
			pix2d[i] = new Coord[260];	
		}
		
		for (i=0; i<256; i++) {
			for (j=0;j<256;j++) {
				var curC = new Coord();
				curC.x=i;
				curC.y=j;
				curC.parent = null;
				// Sampling is flipped on both axes. A red of 1 gives 1000000000 and a black pixel
				// gives 0, which no neighbour can ever replace, so dark cells act as walls.
				curC.cost = (int) (someTexture.GetPixel(255-i,255-j).r*1000000000); // 32Bit-Int
				pix2d[i][j]=curC;
			}

		}
		
		rCounter=0;
		stillSearching = false;
		
		startKnoten.x=254;
		startKnoten.y=128;
		startKnoten.cost=0;
		zielKnoten.x=3;
		zielKnoten.y=30;
		zielKnoten.cost=1000000000; // 32Bit-Int
		
		openlist.Add (100000,startKnoten);
		
		// The search starts only if the start cell is not black. Its map cost of 100000 later
		// marks it white in the output and is too low for it to be reopened.
		if (pix2d[startKnoten.x][startKnoten.y].cost>1) {
			pix2d[startKnoten.x][startKnoten.y].cost=100000; // 32Bit-Int 100000
			stillSearching=true;
			Coord curC = (Coord) openlist.GetByIndex(0);
			curC.cost=100000; // 32Bit-Int
			
		}
		
		startTime = Time.realtimeSinceStartup;
		
		while (stillSearching && rCounter<100000) {
			if (openlist.Count < 1) {
				stillSearching=false;
			}
			else {
				curNode = (Coord) openlist.GetByIndex(0);
				openlist.RemoveAt(0);
				if (stillSearching && curNode.x==zielKnoten.x && curNode.y==zielKnoten.y) {
					stillSearching = false;
					finalNode = curNode;
				}
				else {
					curCol = curNode.cost;
				
					colHighest = Mathf.Max(curCol,colHighest);
					// Popped nodes whose cost is 255 or less are never expanded.
					if (curCol>255) {
						// p1
						nuCol = curCol + 1000000; // 32Bit-Int
						submitNode (curNode,nuCol,1,0);
						submitNode (curNode,nuCol,-1,0);
						submitNode (curNode,nuCol,0,1);
						submitNode (curNode,nuCol,0,-1);
						// p Wurzel 2
						nuCol = curCol + 1400000; // 32Bit-Int
						submitNode (curNode,nuCol,1,-1);
						submitNode (curNode,nuCol,-1,-1);
						submitNode (curNode,nuCol,-1,1);
						submitNode (curNode,nuCol,1,1);
						
					}
				}
			}
		}
		
		endTime = Time.realtimeSinceStartup;
		Debug.Log ("startZeit " + startTime);
		Debug.Log ("endZeit " + endTime);
		Debug.Log ("Rechenzeit " + (endTime - startTime));
		Debug.Log (stillSearching.ToString());
		
		Debug.Log ("rCounter "+rCounter);
		
		for (i=0;i<256;i++) {
			for (j=0;j<256;j++) {
				int cellCost = pix2d[i][j].cost;
				
				if (cellCost==100000){ // 32Bit-Int
					anyCol = new Color(1,1,1,1);
				}
				else {
					if (i==zielKnoten.x && j==zielKnoten.y) {
						anyCol = new Color(1,1,1,1);
					}
					else {
						if (cellCost>=1000000000) { // 32Bit-Int
							anyCol = new Color(0.5f,0.5f,0.5f,1);
						}
						else {
							if (cellCost>256) { // 32Bit-Int
								// Other cells above 256 are shaded from blue to red as their cost
								// rises toward colHighest, the largest cost that was expanded,
								// with green on multiples of 500000.
								float colQot = (float)(pix2d[i][j].cost-100000)/(float)(colHighest-100000); // 32Bit-Int
								anyCol = new Color(colQot,0.3f*(((cellCost%500000==0)?1:0)),1-colQot,1);
							}
							else {
								float anyGrey = Mathf.Min (pix2d[i][j].cost,256)/256.0f;
								anyCol = new Color(anyGrey,anyGrey,anyGrey,1);
							}
						}
					}
				}
				outTexture.SetPixel (i,j,anyCol);
			}
		}
		
		anyCol = new Color (1,1,1,1);
		float wWegKosten = 0;
		
		// Walking the parents back to startKnoten paints the path white and sums 1 for each
		// straight step and sqrt 2 for each diagonal step. If the goal was never reached,
		// finalNode has no parent and nothing is drawn.
		while (finalNode.parent!=null) {
			outTexture.SetPixel(finalNode.x,finalNode.y,anyCol);
			
			if (finalNode.x==finalNode.parent.x || finalNode.y==finalNode.parent.y) {
				wWegKosten += 1;
			}
			else {
				wWegKosten += Mathf.Sqrt(2);
			}
			finalNode = finalNode.parent;
		}
		
		Debug.Log ("WayCosts " +wWegKosten.ToString());
		Debug.Log ("colHighest"+colHighest.ToString());
		
		outTexture.Apply();
		
	}
		
	private void submitNode(Coord curNode, int nuCol, int deltaX, int deltaY) {
		// Neighbours outside the 256x256 map are skipped.
		if (curNode.x+deltaX<0 || curNode.x+deltaX>255 || curNode.y+deltaY<0 || curNode.y+deltaY>255) {
			return;
		}
		Coord nuNode = pix2d[curNode.x+deltaX][curNode.y+deltaY];
		
		// A cell is taken only if its cost exceeds twice the new one. An unreached cell of red r
		// accepts paths under r*500000000, and a reached cell needs the new path to halve its
		// cost.
		if (nuNode.cost>2*nuCol) { // 32Bit-Int x2
			rCounter=rCounter+1;
			nuNode.parent=curNode;
			float distK = Mathf.Sqrt(Mathf.Pow(zielKnoten.x - nuNode.x,2) + Mathf.Pow(zielKnoten.y - nuNode.y,2));
			
			nuNode.cost=nuCol;
			// The key adds the goal distance times about 1100000, plus rCounter, to the path cost:
			// cost 1100000, distance 10 and rCounter 5 give 12100005.
			openlist.Add(nuNode.cost+rCounter+(int)(distK*11)*100000,nuNode);
		}
	}
		
}
