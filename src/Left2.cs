/*
 * Runs a timed police attack on the gangster: Update checks a leftward ray hit and closeness each
 * frame, and kill plays the attack in one-second steps. The flag a lets only one kill run at a
 * time, and kill rechecks distance, which Update keeps writing, after each wait.
 */
using UnityEngine;
using System.Collections;

public class Left2 : MonoBehaviour {

	private RaycastHit lefthit; 
	private Ray ray;
	public bool a;
	public static bool canFight;
	public GameObject[] playerLife;
	public GameObject gangster;
	public GameObject police;
	public GameObject joystick;
	public GameObject hitbutton;
	public int lifeCount;
	public float distance;
	public Vector3 leftoffSets;
	private int life = 150;
	// Use this for initialization
	void Start () {
		a = true;
		canFight = true;
	}
	// Update is called once per frame
	void Update () {
	
	
		var left=transform.TransformDirection (Vector3.left);
		Debug.DrawRay (transform.position + new Vector3(leftoffSets.x,leftoffSets.y,leftoffSets.z),left, Color.red);
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);
		Debug.Log ("distance of police is=" + distance);
		// The 6-unit ray starts at this object's position plus leftoffSets, and all three
		// conditions must hold. Clearing a below stops later frames from starting more coroutines.
		if (Physics.Raycast (transform.position + new Vector3(leftoffSets.x,leftoffSets.y,leftoffSets.z), left, out lefthit,  6f) && distance <= 0.9 && a == true) 
		{
			police.transform.LookAt (gangster.transform);
			StartCoroutine ("kill");
			a = false;
				}
	}

	IEnumerator kill()
	{
		yield return new WaitForSeconds (1f);
		if (distance <= 0.9 && canFight == true) {
			
			police.transform.LookAt (gangster.transform);
			police.animation.CrossFade ("legpunch");
			yield return new WaitForSeconds (1f);
					if (distance <= 0.9 && canFight == true) {
						gangster.animation.CrossFade ("jumphit");
						yield return new WaitForSeconds (1f);
						life--;
						// lifeCount must lie between 1 and playerLife.Length. With 3 entries, hits
						// deactivate indexes 2, 1 and 0, and the third hit takes the death branch.
						playerLife [lifeCount - 1].SetActive (false);

						if (lifeCount > 1) {

							lifeCount--;

						} else {

							gangster.animation.CrossFade ("death");
							joystick.SetActive (false);
							hitbutton.SetActive (false);
							yield return new WaitForSeconds (2f);
							GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
							// Stops with a still false, so Update starts no further attack.
							yield break;
				
						}

					}
					a = true;

		} else if (canFight == true) {
			police.animation.CrossFade ("idle");
			yield return new WaitForSeconds (2f);
			// After a miss a returns to true only after this wait.
			a = true;
		}

			}}
