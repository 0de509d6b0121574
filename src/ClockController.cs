/*
 * Runs a dot-connecting puzzle. The first clicked dot becomes the selection. Each later click on a
 * dot joined to the selection by an unlit Line lights that line and moves the selection to the
 * clicked dot. After each new line it checks whether every line is lit; if so it toggles toEnable
 * and toDisable, plays the solve sound, hides the selector and highlights, and marks the puzzle
 * solved. Start gives each ClockDot its back-reference to this controller, and Reset clears
 * progress only while unsolved.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClockController : MonoBehaviour, IResetable
{
    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    public List<ClockDot> dots = new List<ClockDot>();

    public List<string> multiDotLines = new List<string>();

    public List<Line> lines = new List<Line>();
    public GameObject selector;

    public AudioClip sound;
    public AudioClip selectSound;

    bool started = false;
    /// <summary>
    /// started records that a first dot has been chosen. solved stops Reset from undoing a finished
    /// puzzle.
    /// </summary>
    bool solved = false;

    /// <summary>
    /// A Line matches a pair of dots in either direction by comparing their DotValue strings with
    /// dotStart and dotEnd.
    /// </summary>
    [System.Serializable]
    public class Line
    {
        public string dotStart;
        public string dotEnd;
        public GameObject highlight;
    }

    #region MonoBehaviourMethods

    // Use this for initialization
    void Start()
    {
        foreach (var dot in dots)
        {
            dot.controller = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region CoreMethods

    private ClockDot _selectedDot;
    public void OnDotClicked(ClockDot dot)
    {
        if (_selectedDot == null && !started)
        {
            if (selectSound != null)
            {
                Singleton<SoundPull>.Instance.PlaySound(selectSound);
            }
            selector.transform.position = dot.transform.position;
            _selectedDot = dot;
            selector.SetActive(true);
            started = true;
        }
        else
        {
            // A second click on the selected dot does nothing. A click on a dot with no unlit line
            // to the selection is ignored and keeps the old selection.
            if (_selectedDot != dot)
            {
                foreach (var line in lines)
                {
                    if ((_selectedDot.DotValue == line.dotStart && dot.DotValue == line.dotEnd) || (_selectedDot.DotValue == line.dotEnd && dot.DotValue == line.dotStart))
                    {
                        if (!line.highlight.activeSelf)
                        {
                            if (selectSound != null)
                            {
                                Singleton<SoundPull>.Instance.PlaySound(selectSound);
                            }
                            _selectedDot = dot;
                            selector.SetActive(true);
                            DrowLine(line);
                            // Stops at the first unlit matching line, so one click lights at most
                            // one line even if several Line entries join the same two dots.
                            break;
                        }
                    }
                }
            }
        }
    }

    private void DrowLine(Line line)
    {
        // _selectedDot already holds the newly clicked dot, so the selector moves to the new end
        // of the drawn line.
        selector.transform.position = _selectedDot.transform.position;

        line.highlight.SetActive(true);

        CheckResult();
    }

    private void CheckResult()
    {
        foreach (var line in lines)
        {
            // Any unlit line ends the check early, so the solve effects run only once every line's
            // highlight is active.
            if (!line.highlight.activeSelf)
            {
                return;
            }
        }

        foreach (var obj in toEnable)
        {
            obj.SetActive(true);
        }
        foreach (var obj in toDisable)
        {
            obj.SetActive(false);
        }

        if (sound != null)
        {
            Singleton<SoundPull>.Instance.PlaySound(sound);
        }

        selector.SetActive(false);
        foreach (var line in lines)
        {
            line.highlight.SetActive(false);
        }
        solved = true;
    }

    #endregion

    /// <summary>
    /// Clearing started and _selectedDot sends the next click through the first-dot branch again; a
    /// solved clock keeps its state.
    /// </summary>
    public void Reset()
    {
        if (!solved)
        {
            started = false;
            _selectedDot = null;

            foreach (var line in lines)
            {
                line.highlight.SetActive(false);
                selector.SetActive(false);
            }
        }
    }
}
