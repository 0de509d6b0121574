/*
 * A password key. Clicks outside UI toggle its optional state object, play the optional sound and
 * pass the button to the controller's InsertDigit.
 */
using UnityEngine;

public class PasswordButton : MonoBehaviour {
	public Sprite digit;
	[HideInInspector]
	public PasswordPuzzleController controller;
	public GameObject ButtonState;
	public AudioClip sound;

	void OnMouseDown() {
		if (UIClick.IsPointerOverUIObject ())
			return;	

		if (ButtonState != null)
			ButtonState.SetActive (!ButtonState.activeSelf);
		
		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);

		controller.InsertDigit (this);
	}
}
