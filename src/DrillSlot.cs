/*
 * Clickable slot whose drill steps down as state counts from 0 to 4 and snaps back on the
 * following click.
 */
using UnityEngine;

public class DrillSlot : MonoBehaviour {

    [SerializeField]
    private GameObject drill;

    private Vector3 startPos;

    public int state;

    public AudioClip sound;
    [HideInInspector]
    public DrillController controller;

    // Use this for initialization
    void Start () {
        // Saves the drill's starting position so ChangeState can restore it.
        startPos = drill.transform.position;
    }

    // Update is called once per frame
    void Update () {
       
	}

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        if(sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        controller.onSlotClicked(this);
    }

    public void ChangeState()
    {
        // States 0 to 3 lower the drill by 0.18 units and increment. At state 4 it returns to
        // startPos and resets to 0, so five clicks make a full cycle. A state above 4 is left
        // unchanged.
        if(state < 4)
        {
            Vector3 tempTransform = drill.transform.position;
            tempTransform.y -= 0.18f;
            drill.transform.position = tempTransform;
            state++;
        }
        else if(state == 4)
        {
            drill.transform.position = startPos;
            state = 0;
        }
        
    }
}
