/*
 * Each frame, shows the car button when the gangster is within 2 units of the car. A click whose
 * ray from cam hits that button switches from fighting on foot to driving. It hides the foot
 * controls and the gangster, moves the gangster to gangster2's position, swaps cameras and arrows,
 * enables the race objects and starts TimeController.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	public float distance;
	public GameObject carbutton;
	public GameObject race;
	public GameObject joystick;
	public GameObject hitbutton;
	public GameObject stickbutton;
	public GameObject gangster;
	public GameObject driver;
	public GameObject gangster2;
	public GameObject round;
	public GameObject cam1;
	public GameObject cam2;
	public GameObject car;
	public GameObject arrow1;
	public GameObject arrow2;
	public GameObject time;
	public GameObject parking;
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
		if (distance<=2) {
			carbutton.SetActive(true);
		} else {
			carbutton.SetActive(false);

		}

		ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0))
		{
			// The raycast reaches the button only through a collider on it; the hit object must be
			// carbutton itself.
			if(Physics.Raycast(ray,out hit)&&hit.collider.gameObject==carbutton)
			{
				joystick.SetActive(false);
				hitbutton.SetActive(false);
				stickbutton.SetActive(false);
				gangster.SetActive(false);
				// The gangster is moved while inactive, so it reappears at gangster2's position.
				gangster.transform.position=gangster2.transform.position;
				race.SetActive(true);
				parking.SetActive(true);
				cam1.SetActive(false);
				cam2.SetActive(true);
				carbutton.SetActive(false); 
				arrow1.SetActive(false);
				arrow2.SetActive(true);
				TimeController.isStarted=true;
				time.SetActive(true);
				driver.SetActive(true);
				round.SetActive(true);
				// Turns off the gangster's CollisionDetection, which stops the per-frame distance
				// test and button toggling.
				gangster.GetComponent<CollisionDetection>().enabled= false;
				
			}
		}


	}


	void OnControllerColliderHit(ControllerColliderHit hit){



	}
}
