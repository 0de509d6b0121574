/*
 * Wire-routing puzzle on a fixed 6 by 7 grid. Start copies the serialized rows into map, and each
 * click rotates one wire and reruns UpdateWires. UpdateWires resets every tile to white, then
 * spreads red from the top-left edge and blue from the bottom-left edge through matching
 * connections. CheckAnswer colours each finished path and solves the puzzle once red reaches the
 * top-right edge and blue the bottom-right edge.
 */
using UnityEngine;
using System;

public class WiresController : MonoBehaviour
{
    /// <summary>
    /// Unity doesn't serialize Wire[,] or jagged arrays, so each row is wrapped in this
    /// serializable class to make the grid editable in the Inspector.
    /// </summary>
    [Serializable]
    public class WireList
    {
        public Wire[] Row;
    }
    public WireList[] wireList;
    public Sprite[] white;
    public Sprite[] red;
    public Sprite[] blue;
    public GameObject[] toEnable;
    public GameObject[] toDisable;


    /// <summary>
    /// row and column set the map size and decide which cells count as edges. UpdateWires reads
    /// every cell, so wireList must fill all 42 of them.
    /// </summary>
    private static int row = 6;
    private static int column = 7;

    public Wire[,] map = new Wire[row, column];

    public AudioClip WinSound;
    public AudioClip clickSound;


    [SerializeField]
    private MethodCallback OnPuzzleSolved;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < wireList.Length; i++)
        {
            for (int j = 0; j < wireList[i].Row.Length; j++)
            {
                // Row i, entry j of wireList goes to map[i, j]. More than six rows or seven
                // entries would fall outside map.
                map[i, j] = wireList[i].Row[j];
                map[i, j].controller = this;
            }
        }
        UpdateWires();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns the sprite at colorID's index in the array for the given colour, or null for any
    /// other colour.
    /// </summary>
    private Sprite getColoredWire(int index, WireColor color)
    {
        if (color == WireColor.White)
        {
            return white[index];
        }
        else if (color == WireColor.Red)
        {
            return red[index];
        }
        else if (color == WireColor.Blue)
        {
            return blue[index];
        }
        return null;
    }

    public void OnWireClicked(Wire wire)
    {
        if (clickSound != null)
        {
            SoundPull.Instance.PlaySound(clickSound);
        }
        wire.OnWireClick();
        UpdateWires();
    }

    private void UpdateWires()
    {
        for (int i = 0; i < map.GetLength(0); i++)
        {
            for (int j = 0; j < map.GetLength(1); j++)
            {
                // Every tile is reset to white with its white sprite, so colours are rebuilt from
                // scratch after each click.
                map[i, j].spriteRenderer.sprite = white[map[i, j].colorID];
                map[i, j].wireColor = WireColor.White;
            }
        }
        // One row-major pass carries colour right and down in a single sweep, but each leftward or
        // upward step can need another pass. Ten passes bound how far colour travels against that
        // direction.
        for (var q = 0; q < 10; q++)
        {
            for (int i = 0; i < map.GetLength(0); i++)
            {
                for (int j = 0; j < map.GetLength(1); j++)
                {
                    // Only white tiles change, so a tile keeps the first colour it receives.
                    if (map[i, j].wireColor == WireColor.White)
                    {
                        // The top-left cell turns red if it opens to the left edge, and the
                        // bottom-left cell turns blue the same way. These corner tests take
                        // priority, so those two cells never take a neighbour's colour.
                        if (j == 0 && i == 0)
                        {
                            if (map[i, j].left == true)
                            {
                                map[i, j].wireColor = WireColor.Red;
                            }
                        }
                        else if (j == 0 && i == row - 1)
                        {
                            if (map[i, j].left == true)
                            {
                                map[i, j].wireColor = WireColor.Blue;
                            }
                        }
                        else if ((j != 0) && (map[i, j - 1].right == true) && (map[i, j].left == true) && (map[i, j - 1].wireColor != WireColor.White))
                        {
                            map[i, j].wireColor = map[i, j - 1].wireColor;
                        }
                        else if ((i != 0) && (map[i - 1, j].bot == true) && (map[i, j].up == true) && (map[i - 1, j].wireColor != WireColor.White))
                        {
                            map[i, j].wireColor = map[i - 1, j].wireColor;
                        }
                        else if ((j != column - 1) && (map[i, j + 1].left == true) && (map[i, j].right == true) && (map[i, j + 1].wireColor != WireColor.White))
                        {
                            map[i, j].wireColor = map[i, j + 1].wireColor;
                        }
                        else if ((i != row - 1) && (map[i + 1, j].up == true) && (map[i, j].bot == true) && (map[i + 1, j].wireColor != WireColor.White))
                        {
                            map[i, j].wireColor = map[i + 1, j].wireColor;
                        }
                    }
                }
            }
        }
        CheckAnswer();
    }

    /// <summary>
    /// Red must reach map[0, column-1] with that tile open on its right, and blue must reach
    /// map[row-1, column-1] the same way. Only a finished colour gets its coloured sprites; an
    /// unfinished path stays white.
    /// </summary>
    private void CheckAnswer()
    {
        bool red = false;
        bool blue = false;
        if (map[0, column-1].right && map[0, column - 1].wireColor == WireColor.Red)
        {
            red = true;
            foreach (Wire wire in map)
            {
                if(wire.wireColor == WireColor.Red)
                {
                    wire.spriteRenderer.sprite = getColoredWire(wire.colorID, WireColor.Red);
                }
            }
        }

        if (map[row-1, column-1].right && map[row-1, column-1].wireColor == WireColor.Blue)
        {
            blue = true;
            foreach (Wire wire in map)
            {
                if (wire.wireColor == WireColor.Blue)
                {
                    wire.spriteRenderer.sprite = getColoredWire(wire.colorID, WireColor.Blue);
                }
            }
        }
        // Solved only when both paths are complete in the same update.
        if(red && blue)
        {
            foreach (GameObject g in toEnable)
            {
                g.SetActive(true);
            }
            foreach (GameObject g in toDisable)
            {
                g.SetActive(false);
            }
            if (WinSound != null)
            {
                SoundPull.Instance.PlaySound(WinSound);
            }
            OnPuzzleSolved.method.Invoke();
            Debug.Log("Done!");
        }
    }
}
