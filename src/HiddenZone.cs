/*
 * A clickable zone that ignores clicks over UI, plays its sound and reports itself to the
 * LockerPuzzleController assigned in that controller's Start.
 */
using UnityEngine;

public class HiddenZone : MonoBehaviour {
	[HideInInspector]
	public LockerPuzzleController controller;
	public AudioClip sound;

	void Start () {
	}
	
	void Update () {
	}

	void OnMouseDown() {
		if (UIClick.IsPointerOverUIObject ())
			return;
		
		Singleton<SoundPull>.Instance.PlaySound (sound);
		
		controller.OnHiddenZoneClick (this);
	}
}
