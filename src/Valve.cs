/*
 * Node in the pipe network. Clicks go to the PipesController, OnClick toggles open and shows the
 * state object to match, and Water holds the flow result the controller computes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Valve : MonoBehaviour {

    public GameObject state;
    public List<Valve> connectedValves = new List<Valve>();
    public bool open;
    public bool Water;
    public bool manometer;

    [HideInInspector]
    public PipesController controller;
	// Use this for initialization
	void Start () {
       
        // Ordinary valves take their starting open value from whether state is active. Manometers
        // keep their serialized value, and the controller uses their state object as a dry marker.
        if (!manometer && state != null)
        {
            open = state.activeSelf;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        controller.OnValveClick(this);
    }

    public void OnClick()
    {
        open = !open;
        if(state != null)
        {
            state.SetActive(open);
        }
    }
}
