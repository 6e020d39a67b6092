using UnityEngine;

/// <summary>
/// The level's countdown, turned on with isStarted when the gangster gets into the car. At zero the
/// car's pads stop answering (isTimeOver) and the failed dialog shows.
/// </summary>
public class TimeController : MonoBehaviour {
	public static bool isStarted;
	public static bool isTimeOver;
	public static bool isGamePaused;
	public float seconds;
	public TextMesh timeText;

	void Start () {
		isTimeOver = false;
		isGamePaused = false;
	}

	void Update () {
		if (!isStarted || isTimeOver || isGamePaused)
			return;
		seconds -= Time.deltaTime;
		if (seconds <= 0) {
			seconds = 0;
			isTimeOver = true;
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		}
		timeText.text = ((int)seconds).ToString ();
	}
}
