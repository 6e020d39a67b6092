using UnityEngine;

/// <summary>
/// The arrow that shows where to go. The fight scripts move arrowTar on as officers fall.
/// </summary>
public class TargetPod : MonoBehaviour {
	public static int arrowTar;
	public GameObject[] targets;

	void Start () {
		// Static, so it outlives the level; each level starts at the first target.
		arrowTar = 0;
	}

	void Update () {
		transform.LookAt (targets [arrowTar].transform);
	}
}
