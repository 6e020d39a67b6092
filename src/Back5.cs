/*
 * Runs a police attack on the gangster that is triggered from behind, with a 4.5-unit reach. Each
 * frame, Update recomputes the police-to-gangster distance and casts a 6-unit backward ray. A hit
 * in range while a is true faces the police to the gangster, launches kill and clears a so that
 * attacks don't overlap. kill plays punch and hit, removes one playerLife icon per landed hit and,
 * when none remain, disables the controls and calls Dia_Failed.
 */
using UnityEngine;
using System.Collections;

public class Back5 : MonoBehaviour {
	RaycastHit backhit;
	Ray ray;
	public bool a;
	/// <summary>
	/// canFight is static, so it is one flag for every Back5 instance; Start resets it to true, and
	/// kill stops attacking while it is false.
	/// </summary>
	public static bool canFight;
	public GameObject[] playerLife;
	private int life=150;
	public GameObject gangster;
	public GameObject police;
	public GameObject joystick;
	public GameObject hitbutton;
	public int lifeCount;
	public float distance;
	public Vector3 backoffSets;


	
	void Start () {
		a = true;
		canFight = true;
	
	}
	
	void Update () {

		Vector3 back = transform.TransformDirection (Vector3.back);
		Debug.DrawRay (transform.position+new Vector3(backoffSets.x,backoffSets.y,backoffSets.z), back, Color.red);
		
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);
		Debug.Log("distance of police is="+distance);
		if (Physics.Raycast (transform.position+new Vector3(backoffSets.x,backoffSets.y,backoffSets.z), back, out backhit, 6) && (distance<=4.5) && (a==true)) {
			police.transform.LookAt(gangster.transform);
			StartCoroutine("kill");
			a=false;
		}	
	
	}
	/// <summary>
	/// distance is refreshed by Update every frame, so each check after a wait sees the current
	/// range. kill sets a back to true when it ends, unless the gangster died.
	/// </summary>
	IEnumerator kill(){
		
		yield return new WaitForSeconds(1);
		
		if (distance<=4.5 && canFight==true) {
			police.transform.LookAt(gangster.transform);
			police.GetComponent<Animation>().CrossFade("punch");
			yield return new WaitForSeconds(1);
			if (distance<=4.5 && canFight==true)
			{
				gangster.GetComponent<Animation>().CrossFade("hit");
				yield return new WaitForSeconds(1);
				life-=1;
				// Example: with lifeCount at 1, this hides playerLife[0], and since 1 is not above
				// 1, the code falls to the death branch.
				playerLife[lifeCount-1].SetActive(false);
				 if (lifeCount>1)
				{
					lifeCount -=1;
				}
				else
				{
					gangster.GetComponent<Animation>().CrossFade("death");
					joystick.SetActive(false);
					hitbutton.SetActive(false);
					yield return new WaitForSeconds(2);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();	
					yield break;
					
				}
				
				
			}
			a = true;
			
			
		}
		else if(canFight==true)
		{
			police.GetComponent<Animation>().CrossFade("idle");
			yield return new WaitForSeconds(2);
			a=true;
		}
		
	}	
}
