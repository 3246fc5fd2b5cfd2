/*
 * Runs the same texture-driven breadth-first flood fill, but over a flat int array indexed x +
 * y*256 and with coords that keep no parent. Awake loads the scaled red values and sets the start
 * cell to 1000. Each round then writes the current value plus one into every in-bounds neighbour
 * whose stored value is higher, and gathers those neighbours as the next wavefront. When the
 * target appears in the open list the loop stops, and the grid is painted by value with no path
 * drawn.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class firstscript : MonoBehaviour {

    public Texture2D someTexture;
  public Texture2D outTexture;
  public int[] pixmap;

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

  private Color anyCol = new Color();

  /// <summary>
  /// Being a struct, each list entry is a copy holding only a position, with no link to the cell
  /// that reached it.
  /// </summary>
  public struct coord
  {
    public int x;
    public int y;
  }

  void Start()
  {
    
  }

  void Awake()
  {
    Debug.Log (someTexture.GetPixel (0, 50).r);
    Debug.Log (Time.realtimeSinceStartup);

    List<coord> openlist = new List<coord>();
    coord startKnoten = new coord();
    coord zielKnoten = new coord();
    List<coord> nuOpen = new List<coord>();

     // Flat index is x + y*256; 65546 entries leave ten spare cells past the last pixel.
     pixmap = new int[65546];

    for(i = 0; i < 256; i+=1)
    {
      for(j = 0; j < 256; j+=1)
      {
          pixmap[i+j*256] = (int)(someTexture.GetPixel(i,j).r*256*256);
      }
    }

    rCounter = 0;
    stillSearching = false;

    startKnoten.x = 254; startKnoten.y = 128;

    zielKnoten.x = 3; zielKnoten.y = 30;
    

    openlist.Add(startKnoten);
    
    curPos = startKnoten.x + startKnoten.y * 256;
    // If the scaled start value is 1 or less, the search is skipped and the map is drawn as
    // loaded.
    if (pixmap[curPos] > 1)
    {
      pixmap[curPos] = 1000;
      stillSearching = true;
    }

    startTime = Time.realtimeSinceStartup;
    Debug.Log("startZeit " + startTime);

    // A cell reached in d steps ends with 1000 + d, and it is entered only if its loaded value
    // exceeds that, so dark pixels stop the wave; at most 1000 rounds run.
    while(stillSearching && rCounter < 1000)
    {
      rCounter += 1;

      if (nuOpen.Count > 0)
      {
        nuOpen.RemoveRange(0, nuOpen.Count);
      }

      for (i = 0; i < openlist.Count; i+=1)
      {
        // Matching the target ends the search after this round; the target itself is not expanded,
        // and its position is not kept.
        if ((openlist[i].x == zielKnoten.x))
        {
          if (openlist[i].y == zielKnoten.y)
          {
            stillSearching = false;
            continue;
          }
        }

        curCol = pixmap[openlist[i].x + openlist[i].y * 256];
        
        colHighest = Mathf.Max(curCol, colHighest);

        if(curCol > 255){

          nuCol = curCol+1;
          
          // Neighbour offsets move ±1 in x and ±256 in y; neighbours off the 256x256 map are
          // skipped, so no row wraps into the next.
          if (openlist[i].x < 255 && pixmap[openlist[i].x + 1 + openlist[i].y * 256] > nuCol)
          {
            pixmap[openlist[i].x + 1 + openlist[i].y * 256] = nuCol;
            coord nuKnoten = new coord();
            nuKnoten.x = openlist[i].x + 1;
            nuKnoten.y = openlist[i].y;
            nuOpen.Add(nuKnoten);
          }
          
          if (openlist[i].x > 0 && pixmap[openlist[i].x - 1 + openlist[i].y * 256] > nuCol)
          {
            pixmap[openlist[i].x - 1 + openlist[i].y * 256] = nuCol;
            coord nuKnoten = new coord();
            nuKnoten.x = openlist[i].x - 1;
            nuKnoten.y = openlist[i].y;
            nuOpen.Add(nuKnoten);
          }
          
          if (openlist[i].y < 255 && pixmap[openlist[i].x + (openlist[i].y + 1) * 256] > nuCol)
          {
            pixmap[openlist[i].x + (openlist[i].y + 1) * 256] = nuCol;
            coord nuKnoten = new coord();
            nuKnoten.x = openlist[i].x;
            nuKnoten.y = openlist[i].y + 1;
            nuOpen.Add(nuKnoten);
          }
          
          if (openlist[i].y > 0 && pixmap[openlist[i].x + (openlist[i].y - 1) * 256] > nuCol)
          {
            pixmap[openlist[i].x + (openlist[i].y - 1) * 256] = nuCol;
            coord nuKnoten = new coord();
            nuKnoten.x = openlist[i].x;
            nuKnoten.y = openlist[i].y - 1;
            nuOpen.Add(nuKnoten);
          }
          
        }
      }
      
      // The expanded wave is dropped and replaced by nuOpen, so each cell is expanded in one round
      // only.
      if (openlist.Count > 0)
      {
        openlist.RemoveRange(0, openlist.Count);
      }

      for (i = 0; i < nuOpen.Count; i+=1)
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
        int anyStatic = pixmap[i+j*256];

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
          // Red grows with distance up to 1024 steps and green cycles every 50 values: 1537 gives
          // about 0.52 red and 0.74 green. Unreached bright pixels also land here, coloured by
          // their loaded value.
          float aRotCol = Mathf.Min((pixmap[i+j*256]-1000f),1024f)/1024f;
          anyCol = new Color(aRotCol, anyStatic%50/50f, 0, 1);
        }
        else
        {
          // Only values of 256 or below, the darkest loaded pixels, reach this gray branch.
          float aGrayCol = Mathf.Min((float)pixmap[i+j*256],256.0f)/256;
          anyCol = new Color(aGrayCol, aGrayCol, aGrayCol, 1);
        }

          outTexture.SetPixel(i,j, anyCol);
      }
    }

    // Apply uploads all the SetPixel changes so the texture shows them.
    outTexture.Apply();
  }

  void Update()
  {

  }
}
