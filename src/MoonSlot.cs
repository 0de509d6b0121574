/*
 * Slot that holds one moon object. Start places the moon on the slot, clicks go to the controller,
 * and Swap trades moons with another slot.
 */
using UnityEngine;

public class MoonSlot : MonoBehaviour {

    public GameObject moon;
    [HideInInspector]
    public MoonPuzzleController controller;

    public AudioClip sound;

    public Sprite GetMoonSprite()
    {
        // Reads the sprite of whichever moon the slot holds now, so the result follows swaps.
        return moon.GetComponent<SpriteRenderer>().sprite;
    }

    public void Swap(MoonSlot slot)
    {
        // Swaps the moon references, then moves each moon onto its new slot's position so the
        // scene matches the references.
        GameObject tempMoon = this.moon;
        this.moon = slot.moon;
        moon.transform.position = transform.position;
        slot.moon = tempMoon;
        slot.moon.transform.position = slot.transform.position;
    }
    // Use this for initialization
    void Start () {
        moon.transform.position = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        controller.OnSlotClicked(this);
    }
}
