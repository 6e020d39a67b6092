using UnityEngine;

/// <summary>
/// A character that runs along its way: it looks at the next point and moves toward it at speed,
/// takes the next one on arrival, and stops after the last.
/// </summary>
public class CharterScript : MonoBehaviour {
	public Transform[] points;
	public float speed;
	int next;

	void Update () {
		if (next >= points.Length)
			return;
		transform.LookAt (points [next]);
		transform.position = Vector3.MoveTowards (transform.position, points [next].position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, points [next].position) == 0)
			next++;
	}
}
