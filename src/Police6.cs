/*
 * Runs a close-range fight against one officer and watches for level goal and failure contacts.
 * Update keeps distance current and shows n on policeman. Jumpp (punch) and Jumpp2 (stick) play an
 * attack and start kill or kill2 when the officer is within 0.9 units. Those coroutines hide one
 * playerLife icon per landed hit, and on the last icon they play the death, block all four fight
 * flags and show the success dialog. Touching "destination" pays 100 cash once, and touching a
 * "fail" collider shows the failure dialog; both freeze time and hide controls.
 */
using UnityEngine;
using System.Collections;

public class Police6 : MonoBehaviour {

	private int life =150;
	public GameObject controls;
	public GameObject[] cashAnim;
	public AudioClip punchSound;
	public AudioClip sticksound;
	public AudioClip hitsound;
	public TextMesh tmCash;
	public GameObject gangster;
	public GameObject police;
	public float distance;
	/// <summary>
	/// a stays false while a kill coroutine runs, so only one strike is in flight at a time. s and
	/// s1 are false while their sound coroutine waits, so repeated attacks in that window queue no
	/// extra sound.
	/// </summary>
	public bool a,s,s1;
	public GameObject[] playerLife;
	public GameObject lifebar;
	public TextMesh policeman;
	/// <summary>
	/// lifeCount is a 1-based index into playerLife, so it must be from 1 to the array length. With
	/// 3, successive hits hide index 2, then 1, and the hit that hides index 0 takes the death
	/// branch.
	/// </summary>
	public int lifeCount;
	public int n;

	
	/// <summary>
	/// Static, so every Police6 instance shares it. Start clears it, which lets the 100-cash reward
	/// be paid once per scene start.
	/// </summary>
	private static bool rewardPaid = false;
	private static bool val2;
	
	
	void Start () {
		n = 4;

		a =true;
	
		rewardPaid = false;
		val2 = false;

		s = true;
		s1 = true;
	}


	void  Update () {

		policeman.text = n.ToString ();

		distance = Vector3.Distance(gangster.transform.position,police.transform.position );
	}

	void Jumpp()
	{
		gangster.animation.CrossFade ("punch");
		if (s) 
		{
			StartCoroutine("sound");
				
		}
		
		// The check uses the distance from the latest Update. Clearing a below stops further
		// attacks from starting overlapping kill coroutines.
		if (distance <= 0.9 && a) 
			
		{
			
			Debug.Log("distance of gangssteris ="+distance );
			gangster.transform.LookAt (police.transform);
			StartCoroutine("kill");
			
			a = false;
			
		}
	}

	private IEnumerator sound()
	{
		s=false;
		yield return new WaitForSeconds(0.5f);
		audio.clip = punchSound;
		audio.PlayOneShot(punchSound);
		s = true;
	}
	void Jumpp2()
	{
		gangster.animation.CrossFade ("stick");
		if (s1) 
		{
			StartCoroutine("sound1");
		}
		if (distance <= 0.9 && a) 
			
		{
			
			Debug.Log("distance of gangssteris ="+distance );
			gangster.transform.LookAt (police.transform);
			StartCoroutine("kill2");
			
			a = false;
			
		}
	}
	
	private IEnumerator sound1()
	{
		s1=false;
		yield return new WaitForSeconds(1.1f);
		audio.clip = sticksound;
		audio.PlayOneShot(sticksound);
		s1 = true;
	}

	private IEnumerator kill()
	{
		
		// distance is read again after the one-second wind-up and again after 0.1 s, so the
		// officer must stay within 0.9 units through both waits for the hit to land.
		yield return new WaitForSeconds(1);
		if (distance <= 0.9) 
		{
			gangster.animation.CrossFade ("punch");
			
			yield return new WaitForSeconds (0.1f);
			
			if (distance <= 0.9) {
				// Only Front's flag is cleared here, and only for the one-second hit reaction; the
				// death branch clears all four.
				Front.canFight = false;
				police.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1f);
				Front.canFight = true;
				life--;
				playerLife [lifeCount - 1].SetActive (false);
				if (lifeCount > 1) {
					lifeCount--;
				} else {
					
					police.animation.CrossFade ("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					lifebar.SetActive (false);
					// The new value reaches the screen through policeman.text on the next Update.
					n = 5;
					Front.canFight = false;
					Right.canFight = false;
					Left.canFight = false;
					Back.canFight = false;
					yield return new WaitForSeconds (2f);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
					yield break;
					
				}
			}
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0f);
		// This runs after misses and hits alike, but not after the officer's death, which ends kill
		// above.
		a = true;
    }
	/// <summary>
	/// Same sequence as kill, but it replays the stick animation instead of the punch.
	/// </summary>
	private IEnumerator kill2()
	{
		
		yield return new WaitForSeconds(1);
		if (distance <= 0.9) 
		{
			gangster.animation.CrossFade ("stick");
			
			yield return new WaitForSeconds (0.1f);
			
			if (distance <= 0.9) {
				Front.canFight = false;
				police.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1f);
				Front.canFight = true;
				life--;
				playerLife [lifeCount - 1].SetActive (false);
				if (lifeCount > 1) {
					lifeCount--;
				} else {
					
					police.animation.CrossFade ("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					lifebar.SetActive (false);
					n = 5;
					Front.canFight = false;
					Right.canFight = false;
					Left.canFight = false;
					Back.canFight = false;
					yield return new WaitForSeconds (2f);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
					yield break;
					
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
				// With timeScale at 0, any WaitForSeconds in a running kill or kill2 also stalls,
				// because those waits use scaled time.
				Time.timeScale = 0;

				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
				controls.SetActive(false);
				}
				
								
			
		}
		
		// Unlike the goal, this is not guarded by rewardPaid, so each contact shows the dialog
		// again.
		if (hit.collider.tag == "fail") 
		{
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
			controls.SetActive(false);
		} 	
		

	}
}
