/*
 * A clickable tile built from a background object and a letter object sitting on an anchor
 * transform. Clicks outside UI play the optional sound and go to the controller given through
 * SetController. Swap trades the background and letter objects between two tiles and moves them
 * onto the anchor of the tile now holding them, so the anchors stay fixed while the visuals change
 * places.
 */
using UnityEngine;

public class Foliant : MonoBehaviour {
	[SerializeField] private GameObject _background;
	[SerializeField] private GameObject _letter;
	[SerializeField] private Transform _trans;
	public AudioClip sound;
	private FoliantController _controller;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public static void Swap(Foliant selected, Foliant Selectable) {
		GameObject tempBack = selected._background;
		GameObject tempLetter = selected._letter;
		
		selected.SetColor (Selectable._background);
		selected.SetLetter (Selectable._letter);
		// Re-applying the tile's own anchor moves the objects it just received onto that anchor.
		selected.SetTrans (selected._trans);

		Selectable.SetColor (tempBack);
		Selectable.SetLetter (tempLetter);
		Selectable.SetTrans (Selectable._trans);
	}

	void OnMouseDown() {
		if (UIClick.IsPointerOverUIObject ())
			return;

		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);
		
		_controller.OnFoliantClick (this);
	}

	public Sprite GetLetter() {
		return _letter.GetComponent<SpriteRenderer> ().sprite;
	}

	public Sprite GetColor() {
		return _background.GetComponent<SpriteRenderer> ().sprite;
	}

	public Vector3 GetPosition() {
		return _trans.position;
	}

	public void SetController(FoliantController controller) {
		_controller = controller;
	}

	public void SetLetter (GameObject letter) {
		_letter = letter;
	}

	public void SetColor(GameObject background) {
		_background = background;
	}

	public void SetTrans(Transform trans) {
		_trans = trans;
		_background.transform.position = _trans.position;
		_letter.transform.position = _trans.position;
	}
}
