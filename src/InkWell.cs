/*
 * One well of the fireplace puzzle. Start links and initialises its feather, builds its own click
 * collider from the mask's size and local offset, then hides the mask. Clicks outside UI play the
 * sound and go to the FirePlaceController.
 */
using UnityEngine;

public class InkWell : MonoBehaviour {
	public Feather feather;
	public BoxCollider2D mask;
	[HideInInspector]
	public FirePlaceController controller;
	public FeatherPos CurrentPos;
	public GameObject Selector;
	public AudioClip sound;

	private BoxCollider2D _boxCollider;

	void Start () {
		feather.inkWell = this;
		feather.Init ();
		_boxCollider = gameObject.AddComponent<BoxCollider2D> ();
		_boxCollider.size = mask.size;
		_boxCollider.offset = transform.InverseTransformPoint (mask.transform.position);
		mask.gameObject.SetActive (false);
	}
	
	void Update () {
	}

	void OnMouseDown() {
		if (UIClick.IsPointerOverUIObject ())
			return;

		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);

		controller.OnInkWellClick (this);

	}
}
