/*
 * Feather that moves through three positions, Left to Center to Right and back to Left. It does
 * this by activating one of three marker objects and storing the position on the linked InkWell.
 * Init reads the starting position from whichever marker is active. After each click-driven move,
 * it asks the InkWell's controller to check the result.
 */
using UnityEngine;


public class Feather : MonoBehaviour {

    public InkWell inkWell;

    public GameObject LeftPos;
    public GameObject RightPos;
    public GameObject CenterPos;

    public AudioClip sound;

    private BoxCollider2D _coll;

    public void Init()
    {
        // Center takes priority, then Right. If neither is active, Left is assumed even when Left
        // is inactive too.
        if (CenterPos.activeSelf)
        {
            inkWell.CurrentPos = FeatherPos.Center;
        }
        else if (RightPos.activeSelf)
        {
            inkWell.CurrentPos = FeatherPos.Right;
        }
        else
        {
            inkWell.CurrentPos = FeatherPos.Left;
        }
    }

    // Use this for initialization
    void Start () {
        _coll = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// If no marker is active, no branch runs and the position is unchanged, but the result check
    /// still runs.
    /// </summary>
    private void ChangeState()
    {
        if (LeftPos.activeSelf)
        {
            LeftPos.SetActive(false);
            CenterPos.SetActive(true);
            inkWell.CurrentPos = FeatherPos.Center;
        }
        else if (CenterPos.activeSelf)
        {
            CenterPos.SetActive(false);
            RightPos.SetActive(true);
            inkWell.CurrentPos = FeatherPos.Right;
        }
        else if (RightPos.activeSelf)
        {
            LeftPos.SetActive(true);
            RightPos.SetActive(false);
            inkWell.CurrentPos = FeatherPos.Left;
        }
        inkWell.controller.CheckResult();
    }

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        ChangeState();
    }
}
