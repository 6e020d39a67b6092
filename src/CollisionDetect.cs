/*
 * Runs a melee fight between the gangster and a police officer, and also handles the level's
 * finish and fail contacts. Update stores the gangster-to-officer distance each frame and shows n
 * on the policeman text. Jumpp and Jumpp2 play the punch or stick animation with a delayed sound;
 * within 0.9 units they start kill or kill2. Those coroutines check the distance again before
 * removing one life icon; the last icon kills the officer and opens the success dialog. Contact
 * with "destination" pays cash once, and a "fail" tag opens the failure dialog.
 */
using UnityEngine;
using System.Collections;

public class CollisionDetect : MonoBehaviour {
	public GameObject controls;
	public AudioClip punchSound, sticksound, hitsound;	
	public GameObject[] cashAnim;
	public TextMesh tmCash;
	public GameObject gangster;
	public GameObject police;
	public float distance;
	/// <summary>
	/// True while no kill or kill2 coroutine is pending, so repeated attacks cannot stack extra
	/// hits.
	/// </summary>
	public bool a;
	/// <summary>
	/// s and s1 are false while their sound coroutine is waiting, so repeated calls do not queue
	/// more sounds.
	/// </summary>
	public bool s;
	public bool s1;
	public GameObject[] playerLife;
	public GameObject lifebar;
	public TextMesh policeman;
	private int life = 150;
	/// <summary>
	/// Count of life icons still shown. It indexes playerLife[lifeCount - 1], so it must start
	/// between 1 and playerLife.Length.
	/// </summary>
	public int lifeCount;
	/// <summary>
	/// Static, so it is shared by every instance. Start resets it to false.
	/// </summary>
	private static bool rewardPaid=false;
	private static bool val2;
	/// <summary>
	/// Shown on the policeman text each frame; set to 1 once the officer dies.
	/// </summary>
	public int n;
	
	void Start () 
	{
		s = true;
		s1 = true;
		n=0;
		a = true;
		rewardPaid =false;
		val2 = false;

	}
	void Update()
	{
		policeman.text = n.ToString();
		// Kept fresh every frame, so the delayed checks in kill and kill2 use the latest
		// positions.
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);

	}
	void Jumpp () 
	{		
		gangster.animation.CrossFade ("punch"); 
		if(s)
			StartCoroutine("sound");
		if(distance<=0.9 && a)		
		{
			Debug.Log("distance of gangssteris ="+distance);	
			gangster.transform.LookAt(police.transform);
			StartCoroutine("kill");
			a = false;
		}

	}
	IEnumerator sound()
	{
		s=false;
		yield return new WaitForSeconds(0.5f);
		audio.clip = punchSound;
		audio.PlayOneShot(punchSound);
		s = true;
	}
	void Jumpp2 () 
	{			
		gangster.animation.CrossFade ("stick"); 
		if(s1)
			StartCoroutine("sound1");
		if(distance<=0.9 && a)		
		{
			Debug.Log("distance of gangssteris ="+distance);	
			gangster.transform.LookAt(police.transform);
			StartCoroutine("kill2");
			a = false;
		}
		
	}
	IEnumerator sound1()
	{
		s1=false;
		yield return new WaitForSeconds(1.1f);
		audio.clip = sticksound;
		audio.PlayOneShot(sticksound);
		s1 = true;
	}
	IEnumerator kill()	
	{
		yield return new WaitForSeconds(1f);
		// Checked again after each wait, so moving out of range during the delay turns the attack
		// into a miss.
		if (distance <= 0.9)
		{
			gangster.animation.CrossFade("punch");
			yield return new WaitForSeconds(0.1f);
			if (distance <= 0.9)
			{
				// Front fighting is blocked during the officer's 1 s hit reaction and then allowed
				// again.
				Front.canFight = false;
				police.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);			
				yield return new WaitForSeconds(1f);	
				Front.canFight= true;
				life--;	
				// With 3 icons, the hits hide index 2, then 1, then 0. The third hit finds
				// lifeCount at 1 and goes into the death branch.
				playerLife[lifeCount - 1].SetActive (false);
				if (lifeCount > 1)
				{
					lifeCount--;
				}
				else
				{
					police.animation.CrossFade ("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					lifebar.SetActive (false);	
					n = 1;
					Front.canFight = false;
					Right.canFight = false;
					Left.canFight = false;
					Back.canFight = false;
					// Disables the officer's BoxCollider and blocks all four fight directions
					// after death.
					police.GetComponent<BoxCollider> ().enabled = false;
					yield return new WaitForSeconds (2.0f);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
					yield break;
				}
					

			}
				
		}
		
		// Reached after a miss or a hit that leaves the officer standing, so a is restored. A landed
		// hit takes 2.1 s. After the officer's death kill ends above and a stays false.
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds(0f);
		a = true;
		
		
		
	}
	/// <summary>
	/// Works like kill, but plays the "stick" animation instead.
	/// </summary>
	IEnumerator kill2()	
	{
		yield return new WaitForSeconds(1f);
		if (distance <= 0.9)
		{
			gangster.animation.CrossFade("stick");
			yield return new WaitForSeconds(0.1f);
			if (distance <= 0.9)
			{
				Front.canFight = false;
				police.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);			
				yield return new WaitForSeconds(1f);	
				Front.canFight= true;
				life--;	
				playerLife[lifeCount - 1].SetActive (false);
				if (lifeCount > 1)
				{
					lifeCount--;
				}
				else
				{
					police.animation.CrossFade ("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					lifebar.SetActive (false);	
					n = 1;
					Front.canFight = false;
					Right.canFight = false;
					Left.canFight = false;
					Back.canFight = false;
					police.GetComponent<BoxCollider> ().enabled = false;
					yield return new WaitForSeconds (2.0f);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
					yield break;
				}
				
				
			}
			
		}
		
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds(0f);
		a = true;
		
		
		
	}
	void OnControllerColliderHit(ControllerColliderHit hit){
		Debug.Log (hit.collider.name);

		if(hit.collider.name == "destination"){
			Debug.Log(hit.collider.name);
			// Contact callbacks repeat while touching, so rewardPaid limits the reward to one payment
			// per level.
			if(!rewardPaid){

				PlayerPrefs.SetInt("myCash", PlayerPrefs.GetInt("myCash")+100);
				tmCash.text = PlayerPrefs.GetInt("myCash").ToString();
				rewardPaid =true;
				// A time scale of 0 pauses scaled time while the success dialog is shown.
				Time.timeScale = 0f;
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
				controls.SetActive(false);
			}
			
		}
		
		// Checked separately from the destination name, so one contact can match both tests.
		if(hit.collider.tag == "fail") {
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
			Time.timeScale =0f;
			controls.SetActive(false);
		}
	}

}
