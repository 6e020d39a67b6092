/*
 * Runs the fight against the third policeman, police1, and hands over to Police6 once that
 * opponent's life icons are gone. Update recomputes the distance each frame. Jumpp and Jumpp2
 * trigger a punch or a stick attack; within 0.9 units, each starts a coroutine that confirms range
 * twice, plays police1's hit reaction and hides one playerLife icon. When the final icon goes,
 * police1's collider and its Front4, Back4, Left4 and Right4 components are disabled, police2 and
 * lifebar2 are shown, and n becomes 4. After 2 s, Police6 is enabled and this component is
 * disabled.
 */
using UnityEngine;
using System.Collections;

public class Police4 : MonoBehaviour
{
	public GameObject controls;
	public GameObject[]cashAnim;
	public AudioClip punchSound;
	public AudioClip sticksound;
	public AudioClip hitsound;
	public TextMesh  tmCash;
	public GameObject gangster;
	public GameObject police1;
	public GameObject police2;
	public GameObject round;
	public float distance;
	public bool a;
	public bool s;
	/// <summary>
	/// This flag stays false during the 1.1 s stick-sound delay, so presses in that window start no
	/// second sound1 coroutine.
	/// </summary>
	public bool s1;
	public GameObject[]playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;
	public TextMesh policeman;
	/// <summary>
	/// This is set in the Inspector. A value of 0 or one above playerLife.Length makes
	/// playerLife[lifeCount-1] go out of range on the first landed blow.
	/// </summary>
	public int lifeCount;
	private int life = 150;
	private static bool val2;
	public int n;
	static bool rewardPaid = false;
	void Start ()
	{
		n=3;
		a=true;
		rewardPaid = false;
		val2 = false;
		s=true;
		s1=true;
	}
	void Update ()
	{
		
	
		policeman.text=n.ToString();
		// The distance is recomputed each frame from world positions; the 0.9 threshold in Jumpp,
		// Jumpp2 and the coroutines compares against this value.
		distance = Vector3.Distance (gangster.transform.position, police1.transform.position);
	}
	void Jumpp ()
	{
		
		gangster.animation.CrossFade ("punch");
		if(s)
		{
			StartCoroutine("sound");
		}
		
		if (distance <= 0.9 && a)
		{
			Debug.Log ("distance of gangssteris =" + distance);
			gangster.transform.LookAt (police1.transform);
			// The animation above plays on every press, but a kill coroutine starts only in range
			// and when a is true; a is cleared here to block overlaps.
			StartCoroutine ("kill");
			a = false;
		}
	}
	IEnumerator sound()
	{
		s = false;
		yield return new WaitForSeconds (0.5f);
		audio.clip = punchSound;
		audio.PlayOneShot (punchSound);
		s = true;
	}
	void Jumpp2 ()
	{
		
		gangster.animation.CrossFade ("stick");
		if(s1)
		{
			StartCoroutine("sound1");
		}
		
		if (distance <= 0.9 && a)
		{
			Debug.Log ("distance of gangssteris =" + distance);
			gangster.transform.LookAt (police1.transform);
			StartCoroutine ("kill2");
			a = false;
		}
	}
	IEnumerator sound1()
	{
		s1 = false;
		yield return new WaitForSeconds (1.1f);
		audio.clip = sticksound;
		audio.PlayOneShot (sticksound);
		s1 = true;
	}
	IEnumerator kill ()
	{
		yield return new WaitForSeconds (1);
		if (distance <= 0.9)
		{
			gangster.animation.CrossFade ("punch");
			yield return new WaitForSeconds (0.1f);
			// The gap is checked a second time after the 0.1 s punch crossfade. A gangster who
			// stepped away in that moment misses, and the coroutine falls through to idle.
			if (distance <= 0.9)
			{
				Front4.canFight=false;
				police1.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
				Front4.canFight=true;
				life--;
				// With lifeCount 1, the first landed blow hides playerLife[0] and goes straight to
				// the death branch.
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount >1)
				{
					lifeCount--;
				}
				else{
					police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front4>().enabled=false;
					police1.GetComponent<Back4>().enabled=false;
					police1.GetComponent<Left4>().enabled=false;
					police1.GetComponent<Right4>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=5;
					n = 4;
					Front4.canFight=false;
					Right4.canFight=false;
					Left4.canFight=false;
					Back4.canFight=false;
					// This waits 2 s so the death animation and hit sound can play before the
					// round object is hidden and control moves on.
					yield return new WaitForSeconds (2);
			round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
						// Control passes to Police6 here. This coroutine keeps running after the
						// disable below, so it still resets a at its end.
						gangster.GetComponent<Police6>().enabled=true;
						gangster.GetComponent<Police4>().enabled=false;
					
				}
				
				
			}
			
			
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0.0f);
		a = true;
		
	}
	
	/// <summary>
	/// This mirrors kill, but with the stick animation, and only Jumpp2 starts it.
	/// </summary>
	IEnumerator kill2 ()
	{
		yield return new WaitForSeconds (1);
		if (distance <= 0.9)
		{
			gangster.animation.CrossFade ("stick");
			yield return new WaitForSeconds (0.1f);
			if (distance <= 0.9)
			{
				Front4.canFight=false;
				police1.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
				Front4.canFight=true;
				life--;
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount >1)
				{
					lifeCount--;
				}
				else{
					police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front4>().enabled=false;
					police1.GetComponent<Back4>().enabled=false;
					police1.GetComponent<Left4>().enabled=false;
					police1.GetComponent<Right4>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=5;
				n = 4;
					Front4.canFight=false;
					Right4.canFight=false;
					Left4.canFight=false;
					Back4.canFight=false;
					yield return new WaitForSeconds (2);
			round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
					gangster.GetComponent<Police6>().enabled=true;
					gangster.GetComponent<Police4>().enabled=false;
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
			// rewardPaid is static, so only the first destination touch after Start adds the 100
			// cash.
			if (rewardPaid==false){
				PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + 100);
				tmCash.text = PlayerPrefs.GetInt ("myCash").ToString ();
				rewardPaid = true;
				Time.timeScale = 0;
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
				controls.SetActive(false);
			}
		}
		// This check runs separately from the destination one and has no once-only flag, so every
		// fail contact pauses the game and calls Dia_Failed.
		if (hit.collider.tag == "fail") {
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
			controls.SetActive (false);
		}
	}
	
}
