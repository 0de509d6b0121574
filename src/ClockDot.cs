using UnityEngine;

public class ClockDot : MonoBehaviour {

    public string DotValue;

    [HideInInspector]
    public ClockController controller;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        controller.OnDotClicked(this);
    }

}
