using UnityEngine;

/// <summary>
/// The success and failed dialogs, on the MainCamera. Showing either pauses the game.
/// </summary>
public class GameDialogs : MonoBehaviour {
	public GameObject successDialog;
	public GameObject failedDialog;
	// This level's number on the level-selection screen.
	public int level;

	public void Dia_Success () {
		successDialog.SetActive (true);
		TimeController.isGamePaused = true;
		// Winning the newest open level opens the next one.
		if (PlayerPrefs.GetInt ("LevelOpen") == level)
			PlayerPrefs.SetInt ("LevelOpen", level + 1);
	}

	public void Dia_Failed () {
		failedDialog.SetActive (true);
		TimeController.isGamePaused = true;
	}
}
