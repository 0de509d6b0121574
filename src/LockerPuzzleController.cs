/*
 * Checks that hidden zones are clicked in the order given by answer, counting progress in
 * iteration. With disableState, each correct click hides the matching activatedZones object.
 * Clicking the final zone triggers the reveal.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockerPuzzleController : MonoBehaviour {
	public bool disableState;
	[SerializeField] private MethodCallback OnPuzzleSolved;
	public List<HiddenZone> Zones = new List<HiddenZone>();
	public List<GameObject> activatedZones = new List<GameObject>();
	public List<GameObject> toEnable = new List<GameObject>();
	public List<GameObject> toDisable = new List<GameObject>();
	public List<HiddenZone> answer = new List<HiddenZone>();
	public AudioClip sound;

	private int iteration = 0;

	void Start () {
		foreach (var zone in Zones)
			zone.controller = this;
	}
	
	void Update () {
	}

	public void OnHiddenZoneClick(HiddenZone zone) {
		// The final zone completes the puzzle only when iteration shows that all earlier zones
		// were hit in order.
		if (iteration == answer.Count - 1 && zone == answer [answer.Count - 1]) {
			foreach (var go in toEnable)
				go.SetActive (true);
			
			foreach (var go in toDisable)
				go.SetActive (false);

			if(disableState)
				foreach(var act_go in activatedZones)
					act_go.SetActive(false);

			if (OnPuzzleSolved.method != null)
				OnPuzzleSolved.method.Invoke ();
				
			if (sound != null)
				Singleton<SoundPull>.Instance.PlaySound (sound);

			return;
		}
		
		// A wrong click resets progress to 0 and is then checked again, so clicking the first
		// answer zone right after an error still counts as step one.
		if (zone != answer [iteration]) {
			if (disableState) {
				foreach (var go in activatedZones)
					go.SetActive (true);
			}

			iteration = 0;
		}
		
		if (zone == answer [iteration]) {
			if (disableState)
				activatedZones [iteration].SetActive (false);

			iteration++;
		}
	}
}
