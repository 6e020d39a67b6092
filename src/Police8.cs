/*
 * Runs the next fight stage after Police7 enables it, following the same pattern with the Front2,
 * Back2, Left2 and Right2 flags and components. Its police1 and police2 fields are set separately,
 * so they can point at the next pair of officers. When the officer's last playerLife icon is
 * removed, n and TargetPod.arrowTar become 2. After two seconds the script enables Police9 and
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class Police8 : MonoBehaviour {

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

	
		a =true;
		// Starting at 1 carries on Police7's count of downed officers.
		n = 1;
	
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
		// Both rechecks read the distance from the latest Update, so police1 must still be within
		// 4.5 units one second after the attack and again 0.1 s later.
		if (distance <= 4.5) 
		{
			gangster.animation.CrossFade ("punch");
			
			yield return new WaitForSeconds (0.1f);
			
			if (distance <= 4.5) {
				Front2.canFight = false;
				police1.animation.CrossFade ("hit");
				yield return new WaitForSeconds (1f);
				Front2.canFight = true;
				life--;
				playerLife [lifeCount - 1].SetActive (false);
				if (lifeCount > 1) {
					lifeCount--;
				} else {
					
					police1.animation.CrossFade ("death");
					police1.GetComponent<BoxCollider>().enabled = false;
					police1.GetComponent<Front2>().enabled = false;
					police1.GetComponent<Back2>().enabled = false;
					police1.GetComponent<Left2>().enabled = false;
					police1.GetComponent<Right2>().enabled = false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					// Marks the second officer as downed for both the arrow target and the
					// on-screen count.
					TargetPod.arrowTar = 2;
					n = 2;
					Front2.canFight = false;
					Right2.canFight = false;
					Left2.canFight = false;
					Back2.canFight = false;
					yield return new WaitForSeconds (2f);
					police1.GetComponent<Animation>().enabled = false;
					// Police9 is enabled before this script is disabled, which keeps one stage
					// script active through the handover.
					gangster.GetComponent<Police9>().enabled = true;
					gangster.GetComponent<Police8>().enabled = false;
					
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
			// Each police class has its own static rewardPaid, which its own Start clears, so the
			// once-only payout is tracked per stage script.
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
