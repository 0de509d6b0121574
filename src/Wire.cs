/*
 * One wire tile on the WiresController grid, with four connection flags. Clicks go to the
 * controller, which calls OnWireClick to rotate the tile.
 */
using UnityEngine;

public class Wire : MonoBehaviour
{
    [HideInInspector]
    public WiresController controller;

    public bool left;
    public bool up;
    public bool right;
    public bool bot;
    public int colorID;
    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    [HideInInspector]
    public WireColor wireColor;

    /// <summary>
    /// i and j are never set here.
    /// </summary>
    [HideInInspector]
    public int i;
    [HideInInspector]
    public int j;

    // Use this for initialization
    void Awake()
    {
        // Runs in Awake so spriteRenderer is ready before the controller's Start colours the grid.
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        controller.OnWireClicked(this);
    }

    public void OnWireClick()
    {
        // Turns the tile 90 degrees clockwise and moves the flags to match: left takes bot, bot
        // takes right, right takes up, and up takes the old left. For example, a left-right tile
        // becomes up-down.
        bool oldLeft = left;
        left = bot;
        bot = right;
        right = up;
        up = oldLeft;
        Vector3 rotation = gameObject.transform.rotation.eulerAngles;
        rotation.z -= 90;
        gameObject.transform.eulerAngles = rotation;
    }
}
