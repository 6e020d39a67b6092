/*
 * Each frame Update measures the gangster-to-police distance and casts a 6-unit ray leftward from
 * this object plus leftoffSets. With a hit, a distance up to 4.5 and a true, it turns police
 * toward gangster and starts kill. kill rechecks the 4.5 range after one-second waits and plays
 * punch then hit. It then deactivates a playerLife entry, and on the last one it disables joystick
 * and hitbutton and calls Dia_Failed.
 */
using UnityEngine;
using System.Collections;

public class Left6 : MonoBehaviour {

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
		if (Physics.Raycast (transform.position + new Vector3(leftoffSets.x,leftoffSets.y,leftoffSets.z), left, out lefthit,  6f) && distance <= 4.5 && a == true) 
		{
			police.transform.LookAt (gangster.transform);
			StartCoroutine ("kill");
			// Setting a false right after StartCoroutine keeps the next frame from launching a
			// second kill while this one waits.
			a = false;
				}
	}

	IEnumerator kill()
	{
		yield return new WaitForSeconds (1f);
		if (distance <= 4.5 && canFight == true) {
			
			police.transform.LookAt (gangster.transform);
			police.animation.CrossFade ("punch");
			yield return new WaitForSeconds (1f);
					if (distance <= 4.5 && canFight == true) {
						gangster.animation.CrossFade ("hit");
						yield return new WaitForSeconds (1f);
						life--;
						playerLife [lifeCount - 1].SetActive (false);

						if (lifeCount > 1) {

							lifeCount--;

						} else {
							gangster.animation.CrossFade ("death");

					

							joystick.SetActive (false);
							hitbutton.SetActive (false);
							yield return new WaitForSeconds (2f);
							GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
							// The coroutine stops before resetting a, so no new attack starts
							// after Dia_Failed.
							yield break;
				
						}

					}
					a = true;

		} else if (canFight == true) {
			police.animation.CrossFade ("idle");
			yield return new WaitForSeconds (1f);
			// Rearms Update after a miss.
			a = true;
		}

			}}
