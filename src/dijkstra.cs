/*
 * Flood-fills a 256x256 grid built from a texture's red channel, from a fixed start cell toward a
 * fixed target, then paints the result into outTexture. Awake does all the work: it sets the start
 * to 1000 and advances one breadth-first wavefront per round, with submitNode writing the new
 * value into each neighbour it takes and linking that neighbour to its parent Coord. A cell
 * reached in d steps ends up holding 1000 + d, so pixels too dark to exceed that value act as
 * walls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class dijkstra : MonoBehaviour {

  public Texture2D someTexture;
  public Texture2D outTexture;
  public int[] pixmap;
  public int[][] pix2d;

  private bool stillSearching;

  private int curPos;
  private int i;
  private int j;
  private int curCol;
  private int nuCol;
  
  private int rCounter;

  private int colHighest;

  private float startTime;
  private float endTime;

  private List<Coord> openlist = new List<Coord>();
  private Coord startKnoten = new Coord ();
  private Coord zielKnoten = new Coord ();
  private Coord finalNode = new Coord ();
  private List<Coord> nuOpen = new List<Coord>();
  private Color anyCol = new Color();

  void Start()
  {
    
  }

  void Awake()
  {
    Debug.Log (someTexture.GetPixel (0, 50).r);
    Debug.Log (Time.realtimeSinceStartup);

    // Only indices 0..255 are filled, so the spare cells keep 0, which is never above a step
    // value, and submitNode never moves past index 255.
    pix2d = new int[260][];
		for(i = 0; i < pix2d.Length; i+=1)
		{
			pix2d[i]=new int[260];
		}

    for(i = 0; i < 256; i+=1)
    {
      for(j = 0; j < 256; j+=1)
      {
          pix2d[i][j] = (int)(someTexture.GetPixel(i,j).r*256*256);
      }
    }

    rCounter = 0;
    stillSearching = false;

    startKnoten.x = 254; startKnoten.y = 128;
    startKnoten.cost = 0;
    zielKnoten.x = 3; zielKnoten.y = 30;
    zielKnoten.cost = 1000000;

    openlist.Add(startKnoten);
    
    // A start value of 1 or less leaves stillSearching false, so no round runs and finalNode keeps
    // a null parent.
    if (pix2d[startKnoten.x][startKnoten.y] > 1)
    {
      pix2d[startKnoten.x][startKnoten.y] = 1000;
      stillSearching = true;
    }

    startTime = Time.realtimeSinceStartup;
    Debug.Log("startZeit " + startTime);

    // Round k expands only cells holding 1000 + k - 1, so each round is one distance band; the cap
    // ends the search even if the target is never reached.
    while(stillSearching && rCounter < 1000)
    {
      rCounter += 1;

      if (nuOpen.Count > 0)
      {
        nuOpen.RemoveRange(0, nuOpen.Count);
      }

      for (i = 0; i < openlist.Count; i++ )
      {
        // The target is recorded but not expanded, and the rest of this round still runs before
        // the loop ends.
        if (openlist[i].x == zielKnoten.x && openlist[i].y == zielKnoten.y)
        {
            stillSearching = false;
            finalNode = openlist[i];
          continue;
        }

        curCol = pix2d[openlist[i].x][openlist[i].y];
        
        colHighest = Mathf.Max(curCol, colHighest);
        
        if(curCol > 255){
          
          nuCol = curCol+1;

          submitNode(i,nuCol, 1, 0);
          submitNode(i,nuCol, -1, 0);
          submitNode(i,nuCol, 0, 1);
          submitNode(i,nuCol, 0, -1);

        }
      }
      
      if (openlist.Count > 0)
      {
        openlist.RemoveRange(0, openlist.Count);
      }

      for (i = 0; i < nuOpen.Count; i++)
      {
        openlist.Add(nuOpen[i]);
      }
    }

    endTime = Time.realtimeSinceStartup;
    Debug.Log("endZeit " + endTime);
    Debug.Log("Rechenzeit " + (endTime-startTime));

    Debug.Log("rCounter " + rCounter);

    for(i=0; i < 256; i+=1)
    {
      for(j=0; j < 256; j+=1)
      {
        int anyStatic = pix2d[i][j];

        if (anyStatic == 1000)
        {
          anyCol = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else if (i == zielKnoten.x && j == zielKnoten.y)
        {
          anyCol = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        else if (anyStatic > 256)
        {
          // For example, a value of 1010 after 100 rounds gives 0.1 red and 0.9 green. Unreached
          // cells above 256 keep their loaded value and clamp to full red.
          float aRotCol = Mathf.Min((pix2d[i][j]-1000f), rCounter)/(rCounter);
          anyCol = new Color(aRotCol, 1-aRotCol, ((anyStatic%3 == 1) ? 1 : 0), 1);
        }
        else
        {
          float aGrayCol = Mathf.Min((float)pix2d[i][j],256.0f)/256;
          anyCol = new Color(aGrayCol, aGrayCol, aGrayCol, 1);
        }

          outTexture.SetPixel(i,j, anyCol);
      }
    }

    anyCol = new Color(1, 1, 1, 1);

    // Walks parents from the target back toward the start, which has no parent and is already
    // white. If the target was never found, nothing is drawn.
    while (finalNode.parent != null)
    {
      outTexture.SetPixel(finalNode.x, finalNode.y, anyCol);
      finalNode = finalNode.parent;
    }

    outTexture.Apply();
  }

  void Update()
  {

  }

  void submitNode(int i, int nuCol, int deltaX, int deltaY)
  {
    // A neighbour is taken only if its stored value exceeds the new step value, so each cell joins
    // the open list once per lower value. Neighbours below row or column 0 are skipped.
    if (openlist[i].x + deltaX < 0 || openlist[i].y + deltaY < 0)
    {
      return;
    }
    if (pix2d[openlist[i].x + deltaX][openlist[i].y + deltaY] > nuCol)
    {
      pix2d[openlist[i].x + deltaX][openlist[i].y + deltaY] = nuCol;
      Coord nuKnoten = new Coord();
      nuKnoten.x = openlist[i].x + deltaX;
      nuKnoten.y = openlist[i].y + deltaY;
      nuKnoten.parent = openlist[i];
      nuOpen.Add(nuKnoten);
    }
  }

  /// <summary>
  /// parent points to the cell that reached this one, which gives the chain traced after the
  /// search.
  /// </summary>
  public class Coord
  {
    public int x;
    public int y;
    public int cost;
    public Coord parent;

    public Coord()
    {
      x = 0;
      y = 0;
      cost = 0;
      parent = null;
    }

  }
}
