/*
 * Searches a 256×256 grid built from a texture's red channel for a four-way path between two fixed
 * cells, then paints the result into a second texture, all inside Awake. A pixel's red value times
 * 1e9 becomes the cell's starting cost and also acts as its ceiling, because submitNode lets a
 * path into a cell only when the new path cost is lower. The parents recorded during the search
 * give the path that is drawn at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DijkstraDistance : MonoBehaviour
{
    public Texture2D someTexture;
    public Texture2D outTexture;
    public Int32[] pixmap;
    /// <summary>
    /// Only indices 0 to 255 are filled, and the bounds check in submitNode keeps every lookup
    /// inside that range.
    /// </summary>
    public Coord[][] pix2d;

    Boolean stillSearching = false;
    Int32 curPos = 0;
    Int32 i = 0, j = 0;
    /// <summary>
    /// Keyed by path cost plus rCounter. GetByIndex(0) returns the entry with the smallest key, and
    /// one cell can be filed under several keys at once.
    /// </summary>
    SortedList openlist = new SortedList();

    Coord startKnoten = new Coord();
    Coord zielKnoten = new Coord();
    Coord finalNode = new Coord();
    Coord curNode = new Coord();
    List<Coord> nuOpen = new List<Coord>();
    Int32 curCol, nuCol;
    /// <summary>
    /// Static, so every instance of the component shares it; Awake resets it to 0. It counts
    /// accepted cost updates, keeps equal keys apart and caps the search loop.
    /// </summary>
    static Int32 rCounter = 0;
    Color anyCol = new Color();
    Int32 colHighest = 0;
    Single startTime, endTime;

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        Debug.Log(someTexture.GetPixel(0, 50).r);
        Debug.Log(Time.realtimeSinceStartup);

        pix2d = new Coord[260][];
        for (i = 0; i < pix2d.Length; i++)
        {
            pix2d[i] = new Coord[260];
        }

        for (i = 0; i < 256; i++)
            for (j = 0; j < 256; j++)
            {
                Coord coord = new Coord();
                coord.x = i;
                coord.y = j;
                coord.parent = null;
                // The texture is read mirrored in both axes. Red 0.5 gives a cost of 500000000, so
                // a path reaches that cell only within 498 steps; red 0 gives 0, which no path
                // cost can undercut.
                coord.cost = (Int32)(someTexture.GetPixel(255 - i, 255 - j).r * 1e9f);
                pix2d[i][j] = coord;
            }

        rCounter = 0;

        stillSearching = false;

        // This is a separate Coord, not the grid cell at (254, 128). It has no parent, so the path
        // walk at the end stops on it and leaves it unpainted.
        startKnoten.x = 254;
        startKnoten.y = 128;
        startKnoten.cost = 0;
        
        zielKnoten.x = 3;
        zielKnoten.y = 30;
        zielKnoten.cost = (Int32)(Math.Pow(10, 9)); 

        // Each step adds 1000000 to this starting cost, so a cell k steps away ends at (k + 1) *
        // 1000000.
        openlist.Add(1000000, startKnoten); // max Wert sind alle farbwerte plus 256
        // If the start pixel's value is 1 or less, the search never runs. Marking the grid cell
        // 1000000 stops its neighbours, which offer 3000000, from leading back into it.
        if (pix2d[startKnoten.x][startKnoten.y].cost > 1)
        {
            pix2d[startKnoten.x][startKnoten.y].cost = 1000000; //parent = null, gleich init
            stillSearching = true;
            ((Coord)openlist.GetByIndex(0)).cost = 1000000;
        }
        startTime = Time.realtimeSinceStartup;
      
        while (stillSearching && rCounter < 1000000)
        {
            if (openlist.Count < 1)
            {
                stillSearching = false;

            }
            else
            {
                // A stale entry for a cell that was improved later is popped too, but it reads the
                // cell's current cost, not the key it was filed under.
                curNode = (Coord)openlist.GetByIndex(0);
                openlist.RemoveAt(0);

                if (stillSearching && curNode.x == zielKnoten.x && curNode.y == zielKnoten.y)
                {
                    stillSearching = false;
                    finalNode = curNode;
                }
                else
                {
                    curCol = curNode.cost;

                    colHighest = Mathf.Max(curCol, colHighest);
                    

                    if (curCol > 255)
                    {
                        nuCol = curCol + (Int32)(1 * Math.Pow(10, 6)); // nuCol ist die Farbzahl des nachfolgenden Knoten

                        submitNode(curNode, nuCol, 1, 0);
                        submitNode(curNode, nuCol, -1, 0);
                        submitNode(curNode, nuCol, 0, 1);
                        submitNode(curNode, nuCol, 0, -1);
                    }
                }
            }
        }
        endTime = Time.realtimeSinceStartup;

        Debug.Log("startZeit "+startTime);
        Debug.Log("endZeit " + endTime);
        Debug.Log("Rechenzeit " + (endTime-startTime));
        Debug.Log(stillSearching.ToString());
        Debug.Log("rCounter " + rCounter);

        // Pixels are written at (i, j) but were read at (255 - i, 255 - j), so the output image is
        // turned by 180 degrees.
        for (i = 0; i < 256; i++) //zeichnen
            for (j = 0; j < 256; j++)
            {
                Int32 cellCost = pix2d[i][j].cost;
                if (cellCost == 1000000)
                {
                    anyCol = new Color(1, 1, 1, 1f);
                }
                else
                if (i == zielKnoten.x && j == zielKnoten.y)
                {
                    anyCol = new Color(1, 1, 1, 1f);
                }
                else
                if (cellCost >= Math.Pow(10, 9))
                {
                    Single anyGrey = 0.5f;
                    anyCol = new Color(anyGrey, anyGrey, anyGrey, 1);
                }
                else
                if (cellCost > 256)
                {
                    Single anyRot;
                    Single anyGruen;
                    Single anyBlau;
                    // Example: with colHighest at 201000000, a cell at 101000000 gets red 0.5 and
                    // blue 0.5. Every cost that submitNode writes is a multiple of 1000000, so
                    // every reached cell also gets green 0.3.
                    anyRot = (Single)(pix2d[i][j].cost - (int)Math.Pow(10, 6)) / (Single)(colHighest - (int)Math.Pow(10, 6));
                    anyGruen = 0.3f * ((cellCost % 500000) == 0 ? 1 : 0);
                    anyBlau = 1f - anyRot;
                    anyCol = new Color(anyRot, anyGruen, anyBlau, 1);
                }
                else // bei < 256 heller, finde i schöner
                {
                    Single anyGrey;

                    anyGrey = Mathf.Min(pix2d[i][j].cost, 256) / 256f;

                    anyCol = new Color(anyGrey, anyGrey, anyGrey, 1);


                }

                outTexture.SetPixel(i, j, anyCol);
            }
        anyCol = new Color(1, 1, 1, 1f);


        //zeichnen des finalwegs.


        Single wayCosts = 0;
        // If the goal was never popped, finalNode is still the field's parentless Coord, so
        // nothing is drawn and WayCosts logs 0.
        while (finalNode.parent != null)
        {
            outTexture.SetPixel(finalNode.x, finalNode.y, anyCol);
            finalNode = finalNode.parent;
            wayCosts++;
        }
        Debug.Log("WayCosts " + wayCosts);
        Debug.Log("colHighest " + colHighest);
        outTexture.Apply();
    }

    /// <summary>
    /// The neighbour takes nuCol only if it is strictly lower than its current cost; it then gets a
    /// new list entry, and any older entries stay. Adding rCounter gives equal costs distinct keys,
    /// because SortedList.Add rejects duplicate keys.
    /// </summary>
    void submitNode(Coord curNode, Int32 nuCol, Int32 deltaX, Int32 deltaY)
    {
        // Neighbours outside the 256x256 map are skipped.
        if (curNode.x + deltaX < 0 || curNode.x + deltaX > 255 || curNode.y + deltaY < 0 || curNode.y + deltaY > 255)
        {
            return;
        }
        Coord newNode = pix2d[curNode.x + deltaX][curNode.y + deltaY];
        if (newNode.cost > nuCol)
        {
            rCounter++;
            newNode.parent = curNode;
            newNode.cost = nuCol;

            openlist.Add(newNode.cost + rCounter, newNode);
        }
    }

    public class Coord
    {
        public Int32 x, y, cost;
        public Coord parent;
        public Coord() { x = 0; y = 0; cost = 0; parent = null; }
    }
}
