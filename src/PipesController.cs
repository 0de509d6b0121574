/*
 * Pipe puzzle in which water flows from the start valve through connected, open valves. Start
 * links every Valve to this controller and computes the first flow, and each click toggles one
 * valve and recomputes. UpdatePipes clears the water flags and spreads water by recursion. It then
 * shows each manometer's dry marker and picks Correct only when every manometer is wet and every
 * exit pipe is dry.
 */
using UnityEngine;
using System.Collections.Generic;

public class PipesController : MonoBehaviour {

    public Valve start;
    public List<Valve> manometers;
    public List<Valve> exitPipes;
    public List<Valve> valves;

    public AudioClip clickSound;
    public AudioClip winSound;

    [SerializeField]
    private MethodCallback OnPuzzleSolved;

    public List<GameObject> toEnableCorrect = new List<GameObject>();
    public List<GameObject> toDisableCorrect = new List<GameObject>();
    public List<GameObject> toEnableIncorrect = new List<GameObject>();
    public List<GameObject> toDisableIncorrect = new List<GameObject>();
    // Use this for initialization
    void Start () {
        foreach (var valve in valves)
        {
            valve.controller = this;
        }
        foreach (var manometer in manometers)
        {
            manometer.controller = this;
        }
        foreach (var exitPipe in exitPipes)
        {
            exitPipe.controller = this;
        }
        start.controller = this;
        // Computes the flow once at start, so indicators and the result reflect the starting valve
        // layout.
        UpdatePipes();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnValveClick(Valve valve)
    {
        if (clickSound != null)
        {
            SoundPull.Instance.PlaySound(clickSound);
        }
        // Toggles the valve first so the recompute sees its new open state.
        valve.OnClick();
        UpdatePipes();
    }

    /// <summary>
    /// Spreads depth-first. Each neighbour that is dry and open copies parent's Water and passes it
    /// on, and already-wet neighbours are skipped.
    /// </summary>
    private void CheckPipe(Valve parent)
    {
        foreach (var item in parent.connectedValves)
        {
            if (item != parent && item.Water == false)
            {
                if (item.open == true)
                {
                    item.Water = parent.Water;
                    CheckPipe(item);
                }
                else
                {
                    // Closed valves are never set wet and never pass water on, so they block the
                    // path beyond them.
                    item.Water = false;
                }
            }
        }
    }

    private void UpdatePipes()
    {
        foreach (var valve in valves)
        {
            valve.Water = false;
        }
        foreach (var manometer in manometers)
        {
            manometer.Water = false;
        }
        foreach (var exitPipe in exitPipes)
        {
            exitPipe.Water = false;
        }

        // The loops above reset start only if it is also in one of the three lists, so start's own
        // Water value is what spreads.
        CheckPipe(start);

        foreach (var manometer in manometers)
        {
            // The state object acts as the dry marker: hidden when water reaches the manometer,
            // shown otherwise.
            if (manometer.Water)
            {
                manometer.state.SetActive(false);
            }
            else
            {
                manometer.state.SetActive(true);
            }
        }

        // A single dry manometer makes the layout incorrect.
        foreach (var manometer in manometers)
        {
            if (manometer.Water == false)
            {
                Incorrect();
                return;
            }
        }

        // Water at any exit pipe also fails. For example, with every manometer wet but one exit
        // wet, the result is still Incorrect.
        foreach (var exitPipe in exitPipes)
        {
            if (exitPipe.Water)
            {
                Incorrect();
                return;
            }
        }

        // Correct runs on every recompute that meets both conditions, including the one made in
        // Start.
        Correct();
    }

    /// <summary>
    /// Applies only the incorrect-state lists; it plays no sound and does not touch the
    /// correct-state lists.
    /// </summary>
    private void Incorrect()
    {
        foreach (var item in toEnableIncorrect)
        {
            item.SetActive(true);
        }
        foreach (var item in toDisableIncorrect)
        {
            item.SetActive(false);
        }
    }

    private void Correct()
    {
        foreach (var item in toEnableCorrect)
        {
            item.SetActive(true);
        }
        foreach (var item in toDisableCorrect)
        {
            item.SetActive(false);
        }
        if (winSound != null)
        {
            SoundPull.Instance.PlaySound(winSound);
        }
        OnPuzzleSolved.method.Invoke();
    }
}
