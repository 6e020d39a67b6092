using UnityEngine;

public class MapPoint : MonoBehaviour {
	public GameObject usercar;
	public GameObject point;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The marker follows the car on x and z but keeps its own height: car (10,0,5), point y 50
		// gives (10,50,5).
		point.transform.position = new Vector3(usercar.transform.position.x,point.transform.position.y,usercar.transform.position.z);
	}
}
