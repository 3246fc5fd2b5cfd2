/*
 * Searches a 256×256 grid built from a texture's red channel for an eight-way path between two
 * fixed cells, then paints the result into a second texture, all inside Awake. Before the search,
 * every cell is linked to its existing neighbours, diagonals first, with dCount marking where the
 * diagonals end; processNode then follows these stored references and needs no bounds checks. A
 * pixel's red value times 1e9 becomes the cell's starting cost and also its ceiling, because
 * processNode accepts only a lower path cost. A diagonal move adds 1400000 and a straight move
 * adds 1000000. The recorded parents give the path that is drawn and measured at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DijkstraOctLink : MonoBehaviour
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
    void Start () {
		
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
                // Cell (i, j) takes the mirrored pixel (255 - i, 255 - j). Red 0 gives a cost of
                // 0, and no path ever enters such a cell.
                Coord coord = new Coord(i,j, (Int32)(someTexture.GetPixel(255 - i, 255 - j).r * 1e9f));
                pix2d[i][j] = coord;
            }


        // This pass runs after every cell exists, because it stores references to other cells.
        // Corner (0, 0) gets the diagonal (1, 1), so dCount is 1, and then (0, 1) and (1, 0), so
        // nCount is 3. Inner cells get a dCount of 4 and an nCount of 8.
        for (i = 0; i < 256; i++)
            for (j = 0; j < 256; j++)
            {
                Coord coord = pix2d[i][j];

                if(i>0)
                {
                    if(j>0)
                    {
                        coord.neighbor[coord.nCount] = pix2d[i - 1][j - 1];
                        coord.nCount++;
                    }
                    if (j < 255)
                    {
                        coord.neighbor[coord.nCount] = pix2d[i - 1][j + 1];
                        coord.nCount++;
                    }
                }
                if (i < 255)
                {
                    if (j > 0)
                    {
                        coord.neighbor[coord.nCount] = pix2d[i + 1][j - 1];
                        coord.nCount++;
                    }
                    if (j < 255)
                    {
                        coord.neighbor[coord.nCount] = pix2d[i + 1][j + 1];
                        coord.nCount++;
                    }
                }
                // This is taken before the straight links are appended, so it counts only the
                // diagonals.
                coord.dCount = coord.nCount;
                if (j > 0)
                {
                    coord.neighbor[coord.nCount] = pix2d[i][j - 1];
                    coord.nCount++;
                }
                if (j < 255)
                {
                    coord.neighbor[coord.nCount] = pix2d[i][j + 1];
                    coord.nCount++;
                }
                if (i > 0)
                {
                    coord.neighbor[coord.nCount] = pix2d[i - 1][j];
                    coord.nCount++;
                }
                if (i < 255)
                {
                    coord.neighbor[coord.nCount] = pix2d[i + 1][j];
                    coord.nCount++;
                }
            }


        rCounter = 0;

        stillSearching = false;

        // This is the grid cell itself, and its null parent ends the path walk. Setting its cost
        // to 2 overwrites the texture value, so the check below always passes, even when the start
        // pixel is black.
        startKnoten = pix2d[254][128];
        startKnoten.cost = 2;

        zielKnoten.x = 3;
        zielKnoten.y = 30;
        zielKnoten.cost = (Int32)(Math.Pow(10, 9));

        // Costs grow from 1000000 by 1400000 for each diagonal step and by 1000000 for each
        // straight step.
        openlist.Add(1000000, startKnoten); // max Wert sind alle farbwerte plus 256

        if (pix2d[startKnoten.x][startKnoten.y].cost > 1)
        {
            // Every later offer is above 1000000, so the start cell is never entered again.
            pix2d[startKnoten.x][startKnoten.y].cost = 1000000; //parent = null, gleich init
            stillSearching = true;
            ((Coord)openlist.GetByIndex(0)).cost = 1000000;
        }

        // At (254, 128) the diagonals fill slots 0 to 3, so slot 2 is (255, 127).
        Debug.Log("sNode neighbor " + startKnoten.neighbor[2].x +" "+ startKnoten.neighbor[2].y);

        startTime = Time.realtimeSinceStartup;

        // The loop also stops after 1000000 accepted updates.
        while (stillSearching && rCounter < 1000000)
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
                        nuCol = curCol + 1400000; // nuCol ist die Farbzahl des nachfolgenden Knoten

                        // The first dCount slots, the diagonals, get the diagonal cost, and the loop
                        // below gives the straight slots after them the straight cost.
                        for (i=0; i<curNode.dCount ;i++)
                        {
                            processNode(curNode, i, nuCol);
                        }

                        // This must come after the diagonal loop, which still needs the higher
                        // value.
                        nuCol = curCol + 1000000;
                        for (i = curNode.dCount; i < curNode.nCount; i++)
                        {
                            processNode(curNode, i, nuCol);
                        }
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
                    // The colour ramp runs from 1000000 to colHighest. For green, one straight
                    // step gives 2000000, a multiple of 500000, so green is 0.3; one diagonal step
                    // gives 2400000, so green is 0.
                    anyRot = (Single)(pix2d[i][j].cost - (int)Math.Pow(10, 6)) / (Single)(colHighest - (int)Math.Pow(10, 6));
                    anyGruen = 0.3f * ((cellCost % 500000) == 0 ? 1 : 0);
                    anyBlau = 1f - anyRot;
                    anyCol = new Color(anyRot, anyGruen, anyBlau, 1);
                }
                else // bei < 256 heller, finde i schöner
                {
                    Single anyGrey;

                    // Costs from 0 to 256 give a grey level, so black input stays black.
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
            if (finalNode.x == finalNode.parent.x || finalNode.y == finalNode.parent.y)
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
        Debug.Log("colHighest " + colHighest);
        // Uploads all the SetPixel changes in one call.
        outTexture.Apply();
    }

    /// <summary>
    /// Offers the neighbour in slot newId the cost nuCol, and the neighbour takes it only if it is
    /// strictly lower than its current cost. The neighbour then gets a parent and a new list entry,
    /// while older entries stay. Adding rCounter gives equal costs distinct keys, because
    /// SortedList.Add rejects duplicate keys.
    /// </summary>
    void processNode(Coord curNode, Int32 newId, Int32 nuCol)
    {
        Coord newNode = curNode.neighbor[newId];
        if (newNode.cost > nuCol)
        {
            rCounter++;
            newNode.parent = curNode;
            newNode.cost = nuCol;

            openlist.Add(nuCol + rCounter, newNode);
        }
    }



    void submitNode(Coord curNode, Int32 nuCol, Int32 deltaX, Int32 deltaY)
    {
        Coord newNode = pix2d[curNode.x + deltaX][curNode.y + deltaY];
        if (newNode.cost > nuCol)
        {
            rCounter++;
            curNode.cost = nuCol;
            newNode.parent = curNode;
            newNode.cost = nuCol;

            openlist.Add(newNode.cost + rCounter, newNode);
        }
    }

    /// <summary>
    /// Cell with up to eight links; only the first nCount slots of neighbor are filled, the first
    /// dCount of them with diagonals.
    /// </summary>
    public class Coord
    {
        public Int32 x, y, cost;
        public Coord parent;
        public Coord[] neighbor;
        public Int32 nCount;
        public Int32 dCount;
        public Coord() { x = 0; y = 0; cost = 0; parent = null; neighbor = new Coord[8]; nCount = 0; }
        public Coord(Int32 x, Int32 y, Int32 cost) { this.x = x; this.y = y; this.cost = cost; parent = null; neighbor = new Coord[8]; nCount = 0; }
    }
}
