/*
 * A clickable lock wheel. A mouse press that is not over UI goes to the LockerController, which
 * calls OnSlotClick. That advances this slot's sprite by one in the controller's states list and
 * the related renderer's sprite by step. Indices of 9 or more are reduced by 9.
 */
using System;
using UnityEngine;

public class LockerSlot : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public SpriteRenderer relatedRenderer;
    public AudioClip sound;
    public int step = 1;

    [HideInInspector]
    public LockerController controller;

    void Awake()
    {

    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        // Presses that land on a UI element are ignored, so the wheel does not turn under an
        // overlay button.
        if (UIClick.IsPointerOverUIObject())
            return;

        controller.OnSlotClicked(this);
    }

    private int getCorrectIndex(int index)
    {
        // Example: index 8 plus 1 gives 9, returned as 0; with step 3 from index 7, 10 becomes 1.
        if (index >= 9)
            return index - 9;
        return index;
    }

    public void OnSlotClick()
    {
        // If the sprite is not in states, IndexOf gives -1, and the +1 lands on index 0.
        spriteRenderer.sprite = controller.states[getCorrectIndex(controller.states.IndexOf(spriteRenderer.sprite) + 1)];
        if (relatedRenderer != null)
        {
            // The related renderer moves through the same states list by step, so one click turns
            // two wheels.
            relatedRenderer.sprite = controller.states[getCorrectIndex(controller.states.IndexOf(relatedRenderer.sprite) + step)];
        }

        if (sound != null)
        {
            Singleton<SoundPull>.Instance.PlaySound(sound);
        }
    }
}
