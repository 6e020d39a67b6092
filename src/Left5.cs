/*
 * Controls a police attacker that reaches the gangster from up to 4.5 units away, triggered by a
 * 6-unit ray cast to the object's local left. kill waits 1 s and punches if still in range and
 * canFight allows it. It lands the hit after another second and hides one life icon per hit. The
 * final icon brings the death animation, disabled joystick and hit button and the failed dialog.
 * An out-of-range first check idles 1 s before a is set again.
 */
using UnityEngine;
using System.Collections;

public class Left5 : MonoBehaviour {

	 private RaycastHit lefthit;
	private Ray ray;
	
	
	public bool a;
	public static bool canFight;
	public GameObject[]playerLife;
	
	public GameObject gangster;
	public GameObject police;
	
	public GameObject joystick;
	public GameObject hitbutton;
	
	/// <summary>
	/// Must start between 1 and playerLife.Length; each landed hit hides playerLife[lifeCount-1]
	/// before counting down.
	/// </summary>
	public int lifeCount;
	public float distance;
	public Vector3 leftoffSets;
	int life=150;
	void Start () {
	
		a=true;
		canFight=true;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 left = transform.TransformDirection (Vector3.left);
		
		
		Debug.DrawRay (transform.position +  new Vector3(leftoffSets.x, leftoffSets.y, leftoffSets.z), left, Color.red);	
		
		
		
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);
		
		Debug.Log("distance of police is=" + distance);
		if(Physics.Raycast (transform.position + new Vector3(leftoffSets.x, leftoffSets.y, leftoffSets.z), left, out lefthit, 6) && distance<=4.5 && a==true)
		{
			police.transform.LookAt(gangster.transform);
			StartCoroutine("kill");

			// a stays false until kill ends, and for good once the gangster dies.
			a=false;
		}
	}


	IEnumerator kill()
	{
		yield return new WaitForSeconds (1f);
		// canFight false means Kill_7 is mid-hit or the fight is over; no swing happens.
		if(distance<=4.5 && canFight==true){
		
			police.transform.LookAt(gangster.transform);
			
			police.animation.CrossFade("punch");
			yield return new WaitForSeconds(1f);
			if(distance<=4.5 && canFight==true){
				
				gangster.animation.CrossFade("hit");

				yield return new WaitForSeconds(1f);
				life = life - 1;
				
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount>1)
				{
					lifeCount=lifeCount - 1;
				}
				else{
					
					gangster.animation.CrossFade("death");
					
					joystick.SetActive(false);
					hitbutton.SetActive(false);
					yield return new WaitForSeconds(2f);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
					yield break;
				}

			}
			a = true;
		
		}
		
		else if(canFight==true)
		{
			police.animation.CrossFade("idle");
			yield return new WaitForSeconds(1f);
			a=true;
		}
	}
	
}
