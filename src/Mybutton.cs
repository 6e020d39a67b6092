using UnityEngine;

/// <summary>
/// A tappable sprite button: when the left button goes down over it, it sends message to target.
/// </summary>
public class Mybutton : MonoBehaviour {
	public GameObject target;
	public string message;
	public Camera cam;

	void Update () {
		if (Input.GetMouseButtonDown (0) && HitChecker (gameObject, cam))
			target.SendMessage (message);
	}

	/// <summary>
	/// True when the ray from cam through the mouse position hits the button's collider first.
	/// </summary>
	public static bool HitChecker (GameObject button, Camera cam) {
		RaycastHit hit;
		return Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit) && hit.collider.gameObject == button;
	}
}
