/*
 * Makes police attack the gangster when a leftward ray from this object hits within 6 units and
 * the two are at most 0.9 apart. Update gathers the ray and distance and, while a is true, starts
 * kill. kill rechecks distance after each one-second wait, plays punch and hit, and deactivates
 * one playerLife object per hit.
 */
using UnityEngine;
using System.Collections;

public class Left4 : MonoBehaviour {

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
		// canFight is static, so every Left4 shares it, and each instance's Start sets it again.
		canFight = true;
	}
	// Update is called once per frame
	void Update () {
	
	
		var left=transform.TransformDirection (Vector3.left);
		Debug.DrawRay (transform.position + new Vector3(leftoffSets.x,leftoffSets.y,leftoffSets.z),left, Color.red);
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);
		Debug.Log ("distance of police is=" + distance);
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
		// If canFight is false here, neither branch runs and a stays false, so Update starts no
		// more attacks.
		if (distance <= 0.9 && canFight == true) {
			
			police.transform.LookAt (gangster.transform);
			police.animation.CrossFade ("punch");
			yield return new WaitForSeconds (1f);
					if (distance <= 0.9 && canFight == true) {
						gangster.animation.CrossFade ("hit");
						yield return new WaitForSeconds (1f);
						life--;
						// The entry deactivated is at index lifeCount - 1. With lifeCount 2, the
						// hits deactivate index 1 then 0, and the second hit, with lifeCount 1,
						// takes the death branch.
						playerLife [lifeCount - 1].SetActive (false);

						if (lifeCount > 1) {

							lifeCount--;

						} else {
							gangster.animation.CrossFade ("death");

					

							joystick.SetActive (false);
							hitbutton.SetActive (false);
							yield return new WaitForSeconds (2f);
							GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
							yield break;
				
						}

					}
					a = true;

		} else if (canFight == true) {
			police.animation.CrossFade ("idle");
			yield return new WaitForSeconds (1f);
			a = true;
		}

			}}
