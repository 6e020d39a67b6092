/*
 * Runs a punch-only fight round against police1 with no attack sounds, then passes control to
 * Police6. Update tracks the gangster-to-police1 distance, and Jumpp starts kill when that
 * distance is within 4.5 units. The kill coroutine rechecks range after 1 s and again after 0.1 s,
 * hides one life icon per landed blow, and on the last icon disables police1, shows police2 and
 * lifebar2, sets n to 5 and enables Police6.
 */
using UnityEngine;
using System.Collections;

public class Police5 : MonoBehaviour
{
	public GameObject controls;
	public GameObject[]cashAnim;
	public TextMesh  tmCash;
	public GameObject gangster;
	public GameObject police1;
	public GameObject police2;
	public float distance;
	public bool a;
	public GameObject[]playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;
	public TextMesh policeman;
	public int lifeCount;
	private int life = 150;
	private static bool val2;
	public int n;
	static bool rewardPaid = false;
	void Start ()
	{
		n=4;
		a=true;
		rewardPaid = false;
		val2 = false;
	}
	void Update ()
	{
		
	
		policeman.text=n.ToString();
		distance = Vector3.Distance (gangster.transform.position, police1.transform.position);
	}
	void Jumpp ()
	{
		
		gangster.animation.CrossFade ("punch");
		
		
		// This round accepts a hit from up to 4.5 units away, and kill repeats the same threshold
		// in both of its range checks.
		if (distance <= 4.5 && a)
		{
			Debug.Log ("distance of gangssteris =" + distance);
			gangster.transform.LookAt (police1.transform);
			StartCoroutine ("kill");
			a = false;
		}
	}
	
	IEnumerator kill ()
	{
		yield return new WaitForSeconds (1);
		if (distance <= 4.5)
		{
			gangster.animation.CrossFade ("punch");
			yield return new WaitForSeconds (0.1f);
			if (distance <= 4.5)
			{
				Front5.canFight=false;
				police1.animation.CrossFade ("hit");
				yield return new WaitForSeconds (1.0f);
				Front5.canFight=true;
				life--;
				// Starting from lifeCount N, the Nth landed blow hides playerLife[0] and runs the
				// death branch; lifeCount must lie between 1 and playerLife.Length.
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount >1)
				{
					lifeCount--;
				}
				else{
					police1.animation.CrossFade("death");
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front5>().enabled=false;
					police1.GetComponent<Back5>().enabled=false;
					police1.GetComponent<Left5>().enabled=false;
					police1.GetComponent<Right5>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=5;
					n = 5;
					Front5.canFight=false;
					Right5.canFight=false;
					Left5.canFight=false;
					Back5.canFight=false;
					yield return new WaitForSeconds (2);
			
					police1.GetComponent<Animation>().enabled=false;
					// Disabling this component does not stop the coroutine, so the idle crossfade
					// and the reset of a below still run.
					gangster.GetComponent<Police6>().enabled=true;
					gangster.GetComponent<Police5>().enabled=false;
				
				}
				
				
			}
			
			
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0.0f);
		a = true;
		
	}
	void OnControllerColliderHit(ControllerColliderHit hit){
		Debug.Log(hit.collider.name);
		if(hit.collider.name == "destination" ){
			Debug.Log(hit.collider.name);
			// rewardPaid is static and reset in Start, so the cash is added once.
			if (rewardPaid==false){
				PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + 100);
				tmCash.text = PlayerPrefs.GetInt ("myCash").ToString ();
				rewardPaid = true;
				// Freezing the time scale also holds any pending WaitForSeconds in kill until time
				// resumes.
				Time.timeScale = 0;
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
				controls.SetActive(false);
			}
		}
		if (hit.collider.tag == "fail") {
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
			controls.SetActive (false);
		}
	}
	
}
