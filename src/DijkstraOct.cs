/*
 * Searches a 256×256 grid built from a texture's red channel for an eight-way path between two
 * fixed cells, then paints the result into a second texture, all inside Awake. A pixel's red value
 * times 1e9 becomes the cell's starting cost and also its ceiling, because submitNode accepts only
 * a lower path cost. A diagonal move adds 1400000 and a straight move adds 1000000. When the drawn
 * path is measured, a straight step counts as 1 and a diagonal step as the square root of 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DijkstraOct : MonoBehaviour
{
    public Texture2D someTexture;
    public Texture2D outTexture;
    public Int32[] pixmap;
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
    /// accepted updates, keeps equal keys apart and caps the search loop.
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
                // Cell (i, j) takes the mirrored pixel (255 - i, 255 - j). Red 0 gives a cost of
                // 0, and no path ever enters such a cell.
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

        // Costs grow from 100000. For example, one diagonal step and then one straight step give
        // 100000 + 1400000 + 1000000 = 2500000.
        openlist.Add(100000, startKnoten); // max Wert sind alle farbwerte plus 256*~2*10^6
        
        // The search runs only if the start pixel's value is above 1.
        if (pix2d[startKnoten.x][startKnoten.y].cost > 1)
        {
            pix2d[startKnoten.x][startKnoten.y].cost = 100000; //parent = null, gleich init
            stillSearching = true;
            ((Coord)openlist.GetByIndex(0)).cost = 100000;
        }
        startTime = Time.realtimeSinceStartup;

        // The loop also stops after 100000 accepted updates.
        while (stillSearching && rCounter < 100000)
        {
            if (openlist.Count < 1)
            {
                stillSearching = false;

            }
            else
            {
                // A stale entry for a cell that was improved later still reads the cell's current
                // cost, not its key.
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
                        // Each neighbour gets one offer per expansion. The diagonals go first, so
                        // they receive the lower rCounter values.
                        nuCol = curCol + 1400000; // nuCol ist die Farbzahl des nachfolgenden Knoten

                        submitNode(curNode, nuCol, 1, -1);
                        submitNode(curNode, nuCol, -1, -1);
                        submitNode(curNode, nuCol, -1, 1);
                        submitNode(curNode, nuCol, 1, 1);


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
        Debug.Log(stillSearching.ToString());
        Debug.Log("rCounter " + rCounter);

        // Pixels are written at (i, j) but were read at (255 - i, 255 - j), so the output image is
        // turned by 180 degrees.
        for (i = 0; i < 256; i++) //zeichnen
            for (j = 0; j < 256; j++)
            {
                Int32 cellCost = pix2d[i][j].cost;
                if (cellCost == 100000)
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
                    // Cells with full red that were never reached stay at 1000000000 or more.
                    Single anyGrey = 0.5f;
                    anyCol = new Color(anyGrey, anyGrey, anyGrey, 1);
                }
                else
                if (cellCost > 256)
                {
                    Single anyRot;
                    Single anyGruen;
                    Single anyBlau;
                    // The colour ramp runs from 100000 to colHighest. For green, one diagonal step
                    // gives 1500000, a multiple of 500000, so green is 0.3; one straight step
                    // gives 1100000, so green is 0.
                    anyRot = (Single)(pix2d[i][j].cost - 100000) / (Single)(colHighest - 100000);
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
        // Example: two straight steps and one diagonal step give 2 + 1.414 = 3.414. If the goal
        // was never reached, finalNode has no parent and nothing is drawn.
        while (finalNode.parent != null)
        {
            outTexture.SetPixel(finalNode.x, finalNode.y, anyCol);
            if(finalNode.x==finalNode.parent.x || finalNode.y == finalNode.parent.y)
            {
                wayCosts += 1;
            }
            else
            {
                wayCosts += Mathf.Sqrt(2);
            }
            finalNode = finalNode.parent;
        }
        Debug.Log("WayCosts " + wayCosts);
        Debug.Log("colHighest" + colHighest);
        outTexture.Apply();
    }

    /// <summary>
    /// The neighbour takes nuCol only if it is strictly lower than its current cost, and it then
    /// gets a new list entry while older entries stay. Adding rCounter gives equal costs distinct
    /// keys, because SortedList.Add rejects duplicate keys.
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
