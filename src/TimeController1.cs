using UnityEngine;

/// <summary>
/// The race's countdown, enabled by MissionEvent after three, two, one. At zero the failed dialog
/// shows.
/// </summary>
public class TimeController1 : MonoBehaviour {
	public float seconds;
	public TextMesh timeText;

	void Update () {
		if (seconds <= 0)
			return;
		seconds -= Time.deltaTime;
		if (seconds <= 0) {
			seconds = 0;
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		}
		timeText.text = ((int)seconds).ToString ();
	}
}
