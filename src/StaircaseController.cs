/*
 * Starts the alarm as the looping sound and clears the loop by passing null.
 */
using UnityEngine;

public class StaircaseController : MonoBehaviour {
	public AudioClip alarmSound;

	public void PlayAlarmSound () {
		Singleton<SoundPull>.Instance.SetLoopSound (alarmSound);
	}

	public void DisableAlarm() {
		Singleton<SoundPull>.Instance.SetLoopSound (null);
	}
}
