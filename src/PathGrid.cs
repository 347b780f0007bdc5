/*
 * Builds a 7 by 5 grid of path nodes from a text layout when the component starts. InitMap reads
 * the string one character at a time and turns each cell character into a Node at its column and
 * row. convert maps a grid position onto the ground plane.
 */
using UnityEngine;
using System.Linq;


public class PathGrid : Bs {

    /// <summary>
    /// Five rows of seven cell characters match the map size; the leading line break is needed
    /// because row starts at -1.
    /// </summary>
    private const string level = "\r\n-------\r\n---x---\r\n-a-x-b-\r\n---x---\r\n-------";

public enum NodeType
{
    None,
    Wall,
    A,
    B
}
/// <summary>
/// A grid cell holding its position and cell character; Closed, parent, path, H and G stay at their
/// defaults in InitMap.
/// </summary>
public class Node
{
    public bool Closed;
    public Vector2 pos;
    public Node parent;
    public bool path;
    public char type;

    public int H;
    public int G;

    public int x
    {
        get { return (int)pos.x; }
    }

    public int y
    {
        get { return (int)pos.y; }
    }
}

    public Node[,] map;

    void Start()
    {
        InitMap();
    }

    void InitMap()
    {
        Debug.Log("Restart");
        map = new Node[7, 5];
        System.IO.StringReader reader = new System.IO.StringReader(level);

        int c = reader.Read();

        int column = 0;
        // The first line break brings row to 0, so any cell character before it would index row
        // -1.
        int row = -1;

        // read to the end of the string/file
        while (c != -1)
        {
            char cc = (char)c;
            // Only '-', 'x', 'a' and 'b' become nodes; '\r' and other characters are skipped
            // without moving the column.
            if ("-xab".ToCharArray().Contains(cc))
            {
                // there can be only A, B or X on one node, so no need to += here
                map[column, row] = new Node() { type = cc, pos = new Vector2(column, row) };
                column++;
            }
            if (cc == '\n')
            {
                row++;
                column = 0;
            }
            c = reader.Read();
        }
    }
    /// <summary>
    /// Grid y grows downward while world z grows forward, so y is negated: grid (3, 2) becomes
    /// world (3, 0, -2).
    /// </summary>
    static Vector3 convert(Vector2 pos)
    {
        return new Vector3(pos.x, 0, -pos.y);
  
    }
}
