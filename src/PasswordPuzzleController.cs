/*
 * Runs a password puzzle built from sprite "digits". Awake gives every button a back-reference to
 * this controller. Each press appends the button's sprite, hides the button and, when display is
 * on, shows the sprite in the next slot. Once the entered count reaches the answer's length the
 * entry is checked: a wrong entry clears everything and brings all buttons back, while a right one
 * toggles objects, invokes the callback and plays the sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class PasswordPuzzleController : MonoBehaviour
{
    private List<Sprite> password = new List<Sprite>();
    private List<PasswordButton> pressedButtons = new List<PasswordButton>();

    [SerializeField]
    private MethodCallback OnPuzzleSolved;

    public List<PasswordButton> buttons = new List<PasswordButton>();
    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    public AudioClip sound;

    [Header("Display Slots")]
    public List<SpriteRenderer> slots = new List<SpriteRenderer>();
    [Header("if enabled digit are showed on display")]
    public bool display;

    public List<Sprite> answer = new List<Sprite>();

    void Awake()
    {
        foreach (PasswordButton b in buttons)
        {
            b.controller = this;
        }
    }

    void AddDigit(PasswordButton pressedButton)
    {
        password.Add(pressedButton.digit);
        pressedButtons.Add(pressedButton);
        pressedButton.gameObject.SetActive(false);
        if (display)
        {
            // The slot index is the position of the digit just added, so with display on, slots
            // needs at least answer.Count entries.
            slots[password.Count - 1].sprite = pressedButton.digit;
        }
    }

    void ClearPass()
    {
        password.Clear();

        if (display)
        {
            foreach (SpriteRenderer slot in slots)
            {
                slot.sprite = null;
            }
        }

        // ButtonState objects of the pressed buttons are switched off before the list is cleared,
        // then every button is shown again.
        foreach (PasswordButton pButton in pressedButtons)
        {
            if (pButton.ButtonState != null)
            {
                pButton.ButtonState.SetActive(false);
            }
        }

        pressedButtons.Clear();
        foreach (PasswordButton b in buttons)
        {
            b.gameObject.SetActive(true);
        }
    }

    public void InsertDigit(PasswordButton pressedButton)
    {
        // With a four-sprite answer, presses one to three only add, and the fourth press adds and
        // checks.
        if (password.Count < answer.Count - 1)
        {
            AddDigit(pressedButton);
        }
        else
        {
            AddDigit(pressedButton);
            CheckResult();
        }
    }

    /// <summary>
    /// Compares sprite references position by position; it runs only once password holds
    /// answer.Count entries. Subclasses may override it.
    /// </summary>
    protected virtual bool Correct()
    {
        for (int i = 0; i < answer.Count; ++i)
        {
            if (password[i] != answer[i])
            {
                return false;
            }
        }
        return true;
    }

    void CheckResult()
    {
        if (!Correct())
        {
            ClearPass();
            return;
        }

        foreach (GameObject go in toEnable)
        {
            go.SetActive(true);
        }

        foreach (GameObject go in toDisable)
        {
            go.SetActive(false);
        }

        // Invoked without a null check, so a puzzle that can be solved needs OnPuzzleSolved
        // assigned.
        OnPuzzleSolved.method.Invoke();
        print("Done!");

        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
    }

	void Update ()
    {
	
	}
}
