/*
 * A lock slot that shows one sprite and falls back to its own SpriteRenderer when none is
 * assigned. Clicks outside UI play the optional sound and go to the controller set by
 * LockPuzzleController.Start.
 */
using UnityEngine;

public class LockPuzzleSlot : MonoBehaviour {
	[HideInInspector]
	public LockPuzzleController controller;
	public SpriteRenderer spriteRenderer;
	public AudioClip sound;
	void Start () {
		if (spriteRenderer == null)
			spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	public Sprite GetSprite() {
		return spriteRenderer.sprite;
	}

	public void SetSprite(Sprite spr) {
		spriteRenderer.sprite = spr;
	}

	void OnMouseDown() {
		if (UIClick.IsPointerOverUIObject ())
			return;

		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);

		controller.OnSlotClicked (this);
	}

	void Update () {
	}
}
