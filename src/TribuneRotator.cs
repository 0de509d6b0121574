using UnityEngine;

public class TribuneRotator : MonoBehaviour {

    public GameObject relatedObj;

    private int state = 0;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        state = state == 7 ? 0 : state + 1;
        transform.Rotate(0,0,-45);
        relatedObj.transform.Rotate(0, 0, -45);
    }
}
