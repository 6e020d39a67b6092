using UnityEngine;
using System.Collections;

/// <summary>
/// PoliceDemo for the forward officers Front1 to Front5: each T holds its own statics canFight and
/// d, which the kill and police scripts of its level set. Enemy chase and attack. The police walks
/// toward the gangster between 4.5 and 20 units and attacks when the forward ray hits within 6 units
/// and distance is at most 5.
/// </summary>
public class FrontOfficer<T> : MonoBehaviour {
    
	public bool a;
	public bool c;
	public GameObject [] playerLife;
	public GameObject gangster;
	public GameObject police;
	public GameObject joystick;
	public GameObject hitbutton;
	public int lifeCount;
	private int life = 150;
	public static bool canFight;
	RaycastHit hit;
	public Vector3 frontoffSets;
	Ray ray;
	public float distance;
	
	public GameObject lifebar;
	
	void Start () {
		a=true;
		canFight=true;
		c=true;
		d=true;
	}



	// Update is called once per frame
	void Update () {
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
				
				Debug.DrawRay(transform.position + new Vector3(frontoffSets.x,frontoffSets.y,frontoffSets.z),fwd, Color.red);

        distance = Vector3.Distance(gangster.transform.position, police.transform.position);
		// c blocks walking during an attack. canFight is static, so clearing it stops walking and
		// attacking for every instance.
		if(distance>=4.5 && distance<=20 && c && canFight)
		{   
			police.animation.Play("walk");
			police.transform.LookAt(gangster.transform);
			police.transform.position = Vector3.MoveTowards(police.transform.position, gangster.transform.position, 5*(Time.deltaTime));
			
			
		}
		else if(a && canFight)
		{   
			police.animation.CrossFade("idle");

			
		}



		// a stays false until kill finishes, so only one attack runs at a time.
		if(Physics.Raycast(transform.position + new Vector3(frontoffSets.x,frontoffSets.y,frontoffSets.z), fwd, out hit, 6) && distance <= 5 && a )
		{   
			police.transform.LookAt(gangster.transform);
			
			
			StartCoroutine("kill");
			a = false;
			c = false;
		}
	}
	
	IEnumerator kill()
	{
		yield return new WaitForSeconds(1);
		if (distance <= 5 && canFight)
		{   
			police.transform.LookAt(gangster.transform);
			police.animation.CrossFade ("punch");
				yield return new WaitForSeconds(1);
			if (distance <= 5 && canFight)
			{   
				police.transform.LookAt(gangster.transform);
				gangster.animation.CrossFade("hit");
				yield return new WaitForSeconds(1);
				life--;
				// lifeCount must be at least 1 here, or the index goes below zero.
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount>1)
				{
					
					lifeCount--;
				}
				else{
					gangster.animation.CrossFade("death");
					
					lifebar.SetActive(false);
					joystick.SetActive(false);
					hitbutton.SetActive(false);
					yield return new WaitForSeconds(2);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
				}

			}
		}
		else
		{
			if(canFight)
			{
			police.animation.CrossFade("idle");
			}
		}
		// Walking resumes 0.5 s before the next attack is allowed.
		c = true;
		yield return new WaitForSeconds(0.5f);
		a = true;
	}

        public static bool d;
}
