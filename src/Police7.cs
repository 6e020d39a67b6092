/*
 * Fights the first of two officers and hands control on when that officer falls. Update measures
 * the gangster's distance to police1. Jumpp starts kill when police1 is within 4.5 units, and kill
 * removes one playerLife icon per landed hit. On the last icon, kill disables police1's collider
 * and direction scripts, brings in police2 and lifebar2, and sets n and TargetPod.arrowTar to 1.
 * After two seconds it enables Police8 and disables this script. Goal and failure contacts work as
 * in the other police scripts.
 */
using UnityEngine;
using System.Collections;

public class Police7 : MonoBehaviour {

	private int life =150;
	public GameObject controls;
	public GameObject[] cashAnim;
	public TextMesh tmCash;
	public GameObject gangster;
	public GameObject police1;
	public GameObject police2;
	public float distance;
	public bool a;
	public GameObject[] playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;
	public TextMesh policeman;
	public int lifeCount;
	public int n;




	
	private static bool rewardPaid = false;
	private static bool val2;
	
	
	void Start () {

		n = 0;

		a =true;
	
		rewardPaid = false;
		val2 = false;
	}


	void  Update () {

		policeman.text = n.ToString ();

		distance = Vector3.Distance(gangster.transform.position,police1.transform.position );
	}

	void Jumpp()
	{
		gangster.animation.CrossFade ("punch");
		
		// The reach here is 4.5 units, against 0.9 in Police6, and no sound coroutine is used.
		if (distance <= 4.5 && a) 
			
		{
			
			Debug.Log("distance of gangssteris ="+distance );
			gangster.transform.LookAt (police1.transform);
			StartCoroutine("kill");
			
			a = false;
			
		}
	}
	
	private IEnumerator kill()
	{
		
		yield return new WaitForSeconds(1);
		if (distance <= 4.5) 
		{
			gangster.animation.CrossFade ("punch");
			
			yield return new WaitForSeconds (0.1f);
			
			if (distance <= 4.5) {
				Front1.canFight = false;
				police1.animation.CrossFade ("hit");
				yield return new WaitForSeconds (1f);
				Front1.canFight = true;
				life--;
				playerLife [lifeCount - 1].SetActive (false);
				if (lifeCount > 1) {
					lifeCount--;
				} else {
					
					police1.animation.CrossFade ("death");
					// Turning off police1's collider and its four direction components leaves the
					// fallen officer inert before police2 and lifebar2 are shown.
					police1.GetComponent<BoxCollider>().enabled = false;
					police1.GetComponent<Front1>().enabled = false;
					police1.GetComponent<Back1>().enabled = false;
					police1.GetComponent<Left1>().enabled = false;
					police1.GetComponent<Right1>().enabled = false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar = 1;
					// n counts downed officers: it is 0 from Start and becomes 1 here, and Police8
					// starts from 1.
					n = 1;
					Front1.canFight = false;
					Right1.canFight = false;
					Left1.canFight = false;
					Back1.canFight = false;
					yield return new WaitForSeconds (2f);
					police1.GetComponent<Animation>().enabled = false;
					// Police8 is enabled before this script is disabled. On its first enable, its
					// Start resets rewardPaid and n.
					gangster.GetComponent<Police8>().enabled = true;
					// There is no yield break after the handover, so execution still reaches the
					// idle crossfade and a = true below; disabling a component does not stop a
					// coroutine it already started.
					gangster.GetComponent<Police7>().enabled = false;
					
				}
			}
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0f);
		a = true;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
    	
		Debug.Log(hit.collider.name);

		if (hit.collider.name == "destination") 
		{
			Debug.Log(hit.collider.name);
			if (!rewardPaid) 
			{
				PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + 100);
				tmCash.text =PlayerPrefs.GetInt ("myCash").ToString ();
				
				rewardPaid = true;
				Time.timeScale = 0;

				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
				controls.SetActive(false);
				}
				
								
			
		}
		
		if (hit.collider.tag == "fail") 
		{
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
			controls.SetActive(false);
		} 	
		

	}
}
