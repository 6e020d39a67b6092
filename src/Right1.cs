/*
 * Runs a close side attack for one officer. A 6-unit ray along the object's right direction, from
 * a point shifted by riteoffSets, must hit something while the gangster is within 0.9 units. kill
 * punches after a one-second delay. If the gangster is still that close and canFight holds, it
 * lands a hit that hides one playerLife entry. The final entry plays death, hides the joystick and
 * hit button and opens the failed dialog.
 */
using UnityEngine;
using System.Collections;

public class Right1 : MonoBehaviour {

	public bool a;
	public GameObject [] playerLife;
	public static bool canFight;
	public GameObject gangster;
	public GameObject police;
	public GameObject joystick;
	public GameObject hitbutton;
	public int lifeCount;
	RaycastHit ritehit;
	private int life = 150;
	public float distance;
	public Vector3 riteoffSets;
    Ray ray;
	
	void Start () {
		a=true;
		
		canFight=true;
	}

	// Update is called once per frame
	void Update () {
		Vector3 right = transform.TransformDirection(Vector3.right);
		
		Debug.DrawRay(transform.position + new Vector3(riteoffSets.x,riteoffSets.y,riteoffSets.z),right, Color.red);

        distance = Vector3.Distance(gangster.transform.position, police.transform.position);
		


        if (Physics.Raycast(transform.position + new Vector3(riteoffSets.x, riteoffSets.y, riteoffSets.z), right, out ritehit, 6) && distance <= 0.9 && a)
		{   
			police.transform.LookAt(gangster.transform);
			StartCoroutine("kill");
			a = false;
		}

		
		
	}

	
	
	IEnumerator kill()
	{
		yield return new WaitForSeconds(1);
		if (distance <= 0.9 && canFight)
		{   
			
			police.transform.LookAt(gangster.transform);
			police.animation.CrossFade ("punch");
			yield return new WaitForSeconds(1);

        // canFight is checked again, so the officer's fall during the wind-up cancels the hit.
        if (distance <= 0.9 && canFight)
		{
			gangster.animation.CrossFade("hit");
			yield return new WaitForSeconds(1);
			life--;
			playerLife[lifeCount-1].SetActive(false);
			if(lifeCount>1)
			{
				
				lifeCount--;
			}
			
			
			else{
				gangster.animation.CrossFade("death");
				joystick.SetActive(false);
				hitbutton.SetActive(false);
				yield return new WaitForSeconds(2);
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
				// yield break skips resetting a, so no attack starts after the gangster dies.
				yield break;
			}
			

		}
        a = true;
		}
		else if (canFight)
		{

			police.animation.CrossFade("idle");	
			// After an out-of-range check, the officer idles 3 s before a is set again. A landed
			// or cancelled punch resets a without this wait.
			yield return new WaitForSeconds(3f);
			a = true;


		}
	}



} // End of class
