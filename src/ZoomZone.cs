/*
 * Makes a scene area clickable to open a zoom view. On mouse release not over UI, it plays the
 * optional sound, runs the serialized callback if one is set, and then passes the zoom object and
 * this zone to the GameController found at Start.
 */
using UnityEngine;

public class ZoomZone : MonoBehaviour {
	public GameObject zoom;
	public AudioClip sound;
	public Vector2 CameraPos;
	public float CameraSize;
	private GameController gameController;
	[SerializeField]
	MethodCallback OnZoneClicked;

	void Start () {
		// Looks up the first GameController in the scene once and keeps it for every later click.
		gameController = FindObjectOfType<GameController>();
	}
	
    void OnMouseUp()
    {
        // Clicks that land on UI elements are dropped before any sound, callback or zoom.
        if (UIClick.IsPointerOverUIObject())
            return;
        if (sound != null)
        {
            Singleton<SoundPull>.Instance.PlaySound(sound);
        }
        if (OnZoneClicked.method != null)
        {
            OnZoneClicked.method.Invoke();
        }
        gameController.SetZoom(zoom,this);
    }
}
