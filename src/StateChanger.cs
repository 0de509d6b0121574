/*
 * Cycles through a list of states on each click. The active state is switched off together with
 * its related objects, and the next one in the list is switched on, wrapping from last to first. A
 * click also plays the sound and invokes the callback. Init records which state is active at the
 * start.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateChanger : MonoBehaviour
{
    [System.Serializable]
    public class RelatedObjects
    {
        public GameObject state;
        public GameObject[] related;

        public void SetActive(bool value)
        {
            state.SetActive(value);
            foreach (GameObject go in related)
            {
                go.SetActive(value);
            }
        }
    }

    [SerializeField]
    private MethodCallback OnStateChanged;

    public GameObject currentState;
    public List<RelatedObjects> states = new List<RelatedObjects>();
    public AudioClip sound;

    public void Init()
    {
        foreach (RelatedObjects st in states)
        {
            if (st.state.activeSelf)
            {
                currentState = st.state;
            }
        }
    }

    protected virtual void ChangeState()
    {
        // The last state is checked first, so the loop below never reaches past the end: with
        // three states, index 2 active wraps to index 0.
        if (states[states.Count - 1].state.activeSelf)
        {
            states[states.Count - 1].SetActive(false);
            states[0].SetActive(true);
            currentState = states[0].state;
            return;
        }

        // With no state active, nothing changes.
        for (int i = 0; i < states.Count; ++i)
        {
            if (states[i].state.activeSelf)
            {
                states[i].SetActive(false);
                states[i + 1].SetActive(true);
                currentState = states[i + 1].state;
                return;
            }
        }
    }

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;

        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        ChangeState();
        // Invoked after currentState is updated, so the callback sees the new state.
        OnStateChanged.method.Invoke();
    }
}
