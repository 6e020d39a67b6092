/*
 * Runs a pre-mission countdown while the player's body is held still, then starts play in one
 * step.
 */
using UnityEngine;
using System.Collections;

public class MissionEvent : MonoBehaviour {
	public GameObject jumpbutton;
	public GameObject pousecollider;
	public GameObject three;
	public GameObject two;
	public GameObject one;
	public GameObject zeero;
	public GameObject c1;
	public GameObject c2;
	public GameObject c3;
	public GameObject c4;
	public GameObject user;
	RaycastHit hit;
	Ray ray;
	public Camera cam;
	void Start () {
		// Kinematic keeps physics from moving the user until the countdown finishes.
		user.rigidbody.isKinematic=true;
		StartCoroutine ("start",1);
	}
	
	
	void Update () {
		
	}
	
	IEnumerator start(float t)
	{
		// 1 s lead-in, then three, two and one for 1 s each and zeero for 0.5 s; with the 0.2 s
		// gap, play begins 4.7 s after start.
		yield return new WaitForSeconds (1f);
		three.SetActive(true);
		yield return new WaitForSeconds (1f);
		three.SetActive(false);
		two.SetActive(true);
		yield return new WaitForSeconds (1f);
		two.SetActive(false);
		one.SetActive(true);
		yield return new WaitForSeconds (1f);
		one.SetActive(false);
		zeero.SetActive(true);
		
		yield return new WaitForSeconds (0.5f);
		zeero.SetActive(false);
		yield return new WaitForSeconds (0.2f);
		// Requires an object tagged Camera carrying TimeController1; the pause collider, jump
		// button and all four characters' scripts and animations switch on together here.
		GameObject.FindWithTag("Camera").GetComponent<TimeController1>().enabled=true;
		pousecollider.GetComponent<BoxCollider>().enabled=true;
		jumpbutton.SetActive(true);
		c1.GetComponent<CharterScript>().enabled=true;
		c2.GetComponent<CharterScript2>().enabled=true;
		c3.GetComponent<CharterScript3>().enabled=true;
		c4.GetComponent<CharterScript4>().enabled=true;
		user.rigidbody.isKinematic=false;
		c1.GetComponent<Animation>().enabled=true;
		c2.GetComponent<Animation>().enabled=true;
		c3.GetComponent<Animation>().enabled=true;
		c4.GetComponent<Animation>().enabled=true;
		
	}


}
