/*
 * Runs one melee fight between the gangster and police1. Update refreshes the displayed counter n
 * and the gangster-to-police1 distance every frame. Jumpp (punch) and Jumpp2 (stick) play an
 * animation and a delayed sound, and start kill or kill2 when within 0.9 units and a is set. Those
 * coroutines re-check range after delays and hide one life icon per landed hit. On the last icon
 * they drop police1, activate police2, enable Kill_7 and disable this component; touching the
 * destination or a fail-tagged collider pauses time and opens the result dialog.
 */
using UnityEngine;
using System.Collections;

public class Kill_6 : MonoBehaviour {
	public GameObject controls;
	public GameObject[] cashAnim;
	public AudioClip punchSound;
	public AudioClip sticksound;
	public AudioClip hitsound;

	public TextMesh tmCash;
	public GameObject gangster;
	public GameObject police1;
	public GameObject police2;
	public  GameObject round;
	public float distance;

	/// <summary>
	/// a lets only one strike resolve at a time: it is cleared when kill or kill2 starts and set
	/// again at its end. s and s1 stop a second punch or stick sound from being queued while one is
	/// still waiting.
	/// </summary>
	public bool a,s,s1;
	public GameObject[] playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;


	public TextMesh policeman;
	private int life=150;
	/// <summary>
	/// lifeCount is a 1-based index into playerLife, so it must stay between 1 and
	/// playerLife.Length; with 3, hits hide icons 2, 1 and 0, and the third hit takes the death
	/// branch.
	/// </summary>
	public int lifeCount; 
	static bool rewardPaid=false;
	static bool val2=false;
	
	// Use this for initialization
	public int n;
	void Start () {
	
						n=2;
		a = true;
		rewardPaid = false;
						val2=false;
		s = true;
		s1 = true;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		policeman.text = n.ToString ();
		distance = Vector3.Distance(gangster.transform.position,police1.transform.position);

	}
	void Jumpp()
	{   
		gangster.animation.CrossFade("punch");  
	   	if (s) {			
			StartCoroutine("sound");
		}
		if(distance<=0.9&&a){
			Debug.Log("distance of gangssteris ="+distance);
			gangster.transform.LookAt(police1.transform);
			StartCoroutine("kill" );
			a=false;
		}
	}
	IEnumerator sound()
	{	
		s=false;
		yield return new WaitForSeconds(0.5f);
		audio.clip = punchSound;
		audio.PlayOneShot (punchSound);
		s=true;
	}
	void Jumpp2()
	{   
		gangster.animation.CrossFade("stick");  
		if(s1){			
						StartCoroutine("sound1");
				}
		if(distance<=0.9&&a){
			Debug.Log("distance of gangssteris ="+distance);
			gangster.transform.LookAt(police1.transform);
			StartCoroutine("kill2" );
			a=false;
			
		}
	}
	IEnumerator sound1()
	{	
		s1=false;
		yield return new WaitForSeconds(1.1f);
		audio.clip = sticksound;
		audio.PlayOneShot (sticksound);
		s1=true;
	}
	IEnumerator kill()
	{  
		yield return new WaitForSeconds (1.0f);
		// distance is read again after each wait because Update keeps changing it; if police1 has
		// moved beyond 0.9 units, the hit is skipped and only the idle and reset at the end run.
		if(distance<= 0.9){
			gangster.animation.CrossFade("punch");  
			yield return new WaitForSeconds (0.1f);
			if(distance<=0.9){
				Front3.canFight=false;
				police1.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
				Front3.canFight=true;
				life--;
				// The icon is hidden before the count drops, so the highest remaining index goes
				// first.
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount>1)
				{
						lifeCount--;
				}
				else
				{
					police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front3>().enabled=false;
					police1.GetComponent<Back3>().enabled=false;
					police1.GetComponent<Left3>().enabled=false;
					police1.GetComponent<Right3>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=4;
					
					n=3;
					Front3.canFight=false;
					Right3.canFight=false;
					Left3.canFight=false;
					Back3.canFight=false;

					yield return new WaitForSeconds (2.0f);
					round.SetActive(false);
					// Disabling this component does not stop a running coroutine, so the idle
					// crossfade and the reset of a below still run afterwards.
					police1.GetComponent<Animation>().enabled=false;
					gangster.GetComponent<Kill_7>().enabled=true;
					gangster.GetComponent<Kill_6>().enabled=false;
				}	
			}
		}
		gangster.animation.CrossFade("idle");
		yield return new WaitForSeconds (0.0f);
		a=true;

	}
	/// <summary>
	/// Same sequence as kill, with the stick animation instead of punch and no wait differences.
	/// </summary>
	IEnumerator kill2()
	{  
		yield return new WaitForSeconds (1.0f);
		if(distance<= 0.9){
			gangster.animation.CrossFade("stick");  
			yield return new WaitForSeconds (0.1f);
			if(distance<=0.9){
				Front3.canFight=false;
				police1.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
				Front3.canFight=true;
				life--;
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount>1)
				{
					lifeCount--;
				}
				else
				{
					police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front3>().enabled=false;
					police1.GetComponent<Back3>().enabled=false;
					police1.GetComponent<Left3>().enabled=false;
					police1.GetComponent<Right3>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=4;
					n=3;
					Front3.canFight=false;
					Right3.canFight=false;
					Left3.canFight=false;
					Back3.canFight=false;
					
					yield return new WaitForSeconds (2.0f);
					round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
					gangster.GetComponent<Kill_7>().enabled=true;
					gangster.GetComponent<Kill_6>().enabled=false;
				}	
			}
		}
		gangster.animation.CrossFade("idle");
		yield return new WaitForSeconds (0.0f);
		a=true;
		
	}
	void OnControllerColliderHit (ControllerColliderHit hit){
		
		Debug.Log (hit.collider.name);
		if (hit.collider.name == "destination") {	
			Debug.Log (hit.collider.name);
			// rewardPaid is static, so it outlives this component and is reset in Start. It makes the
			// 100 cash award and the success dialog happen only once.
			if(rewardPaid==false)
			{
				PlayerPrefs.SetInt ("myCash",PlayerPrefs.GetInt ("myCash")+100);
				tmCash.text=PlayerPrefs.GetInt ("myCash").ToString();
				rewardPaid=true;
				// With timeScale at 0, WaitForSeconds never completes, so any pending sound or
				// kill coroutine stays paused until time resumes.
				Time.timeScale=0;
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
				controls.SetActive(false);

			}
		}
		// No once-only flag guards this branch; every contact with a fail-tagged collider calls
		// Dia_Failed again.
		if (hit.collider.gameObject.tag == "fail") {
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
					Time.timeScale = 0;
					controls.SetActive(false);
		}
	}
}
