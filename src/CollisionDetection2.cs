/*
 * Switches the player into the car when the car button is clicked, like the on-foot version. This
 * one also enables the CharterScript on target, the point and arrow3. The button's visibility is
 * updated only during controller contacts, not in Update.
 */
using UnityEngine;

public class CollisionDetection2 : MonoBehaviour {
	public float distance;
	public GameObject carbutton;
	public GameObject race;
	public GameObject joystick;
	public GameObject gangster;
	public GameObject driver;

	public GameObject cam1;
	public GameObject cam2;
	public GameObject car;
	public GameObject target;
	public GameObject arrow1;
	public GameObject arrow2;
	public GameObject time;
	public GameObject point;
	public GameObject arrow3;

	public Camera cam;
	
	
	private RaycastHit hit;
	private Ray ray;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		distance = Vector3.Distance(car.transform.position, gangster.transform.position);
		Debug.Log("distance is "+distance);

		
		// The ray is built every frame, but it is tested only on the frame the left button goes
		// down.
		ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0))
		{
			if(Physics.Raycast(ray,out hit)&&hit.collider.gameObject==carbutton)
			{
				joystick.SetActive(false);
		
				gangster.SetActive(false);
				race.SetActive(true);
				cam1.SetActive(false);
				cam2.SetActive(true);
				carbutton.SetActive(false);
				arrow1.SetActive(false);
				arrow2.SetActive(true);
				time.SetActive(true);
				TimeController.isStarted=true;
				target.GetComponent<CharterScript>().enabled=true;
				point.SetActive(true);
				arrow3.SetActive(true);
				driver.SetActive(true);
			
			}
		}

		

		
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit){
		// Uses the distance from the latest Update, so the button keeps its last state whenever
		// the controller touches nothing.
		if (distance <= 2) {
			carbutton.SetActive(true);
		} else {
			carbutton.SetActive(false);
			
		}
		
		
		
	}
}
