/*
 * Drives a police punch attack against the gangster at a reach of 0.9 units, with a two-second
 * cooldown after a miss. Each frame, Update refreshes the distance and casts a 6-unit backward ray
 * from this object plus backoffSets. When both checks pass, Update starts kill. kill confirms the
 * range twice over timed waits, plays punch and hit, and removes one playerLife icon per hit. On
 * the last icon it plays death, disables the controls and calls Dia_Failed.
 */
using UnityEngine;
using System.Collections;

public class Back3 : MonoBehaviour {
	RaycastHit backhit;
	Ray ray;
	public bool a;
	public static bool canFight;
	public GameObject[] playerLife;
	public GameObject gangster;
	public GameObject police;
	public GameObject joystick;
	public GameObject hitbutton;
	public int lifeCount;
	public float distance;
	public Vector3 backoffSets;
	int life = 150;
	void Start(){
		a= true;
		canFight= true;
	}
	// Update is called once per frame
	void Update () {
		Vector3 backward = transform.TransformDirection(Vector3.back);
		Debug.DrawRay(transform.position + new Vector3(backoffSets.x,backoffSets.y,backoffSets.z), backward, Color.red);
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);
		Debug.Log ("distance of police is="+distance);
		// Passes when any collider lies within 6 units behind the offset origin.
		if (Physics.Raycast (transform.position + new Vector3(backoffSets.x,backoffSets.y,backoffSets.z), backward, out backhit, 6)) {
			if (distance <= 0.9 && a){
				police.transform.LookAt(gangster.transform);
				StartCoroutine ("kill");
				// Blocks further kill coroutines until kill ends, and for good once the gangster dies.
				a=false;
			}
		}
	}
	IEnumerator kill() {
		yield return new WaitForSeconds(1);
		if (distance <= 0.9 && canFight)
		{
			police.transform.LookAt(gangster.transform);
			police.animation.CrossFade("punch");
			yield return new WaitForSeconds(1);
			if(distance <= 0.9 && canFight)
			{
				gangster.animation.CrossFade("hit");
				yield return new WaitForSeconds(1);
				life--;
				// Hides the icon before updating the count, so lifeCount 1 hides playerLife[0] and
				// then takes the death branch.
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount > 1)
				{
					lifeCount--;
				}
				else
				{	
					gangster.animation.CrossFade("death");
					joystick.SetActive(false);
					hitbutton.SetActive(false);
					yield return new WaitForSeconds(2);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
					// Ends here without resetting a, so this instance starts no further attacks.
					yield break;
				}
			}
			a = true;
		}
		else
		{
            // When canFight is false, a is left false.
            if (canFight)
            {
			    police.animation.CrossFade("idle");
			    yield return new WaitForSeconds(2);
                a = true;
            }
		}
	}
}
