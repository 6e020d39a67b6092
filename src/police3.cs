/*
 * Runs the second round of the gangster's fight, against police1, and passes control to Police4
 * when that opponent loses its last life icon. Every frame, Update shows n and recomputes the
 * gangster-to-police1 distance. A punch (Jumpp) or stick swing (Jumpp2) always plays its
 * animation, but it starts kill or kill2 only within 0.9 units and while no attack is pending. A
 * landed blow briefly blocks Front3 fighting and removes one playerLife icon. On the final icon,
 * this component sets n to 3 and TargetPod.arrowTar to 4, then enables Police4 after a 2 s pause.
 */
using UnityEngine;
using System.Collections;

public class Police3 : MonoBehaviour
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
	/// <summary>
	/// This flag is false while the punch sound waits out its 0.5 s delay; s1 does the same for the
	/// 1.1 s stick sound.
	/// </summary>
	public bool s;
	public bool s1;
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
		n=2;
		a=true;
		rewardPaid = false;
		val2 = false;
		s=true;
		s1=true;
	}
	void Update ()
	{
		
	
		policeman.text=n.ToString();
		// The kill coroutines read this field after each of their waits, so a hit depends on the
		// distance at that moment, not at the button press.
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
			StartCoroutine ("kill");
			a = false;
		}
	}
	IEnumerator sound()
	{
		s = false;
		// The sound is delayed to follow the swing animation, and it plays through this object's
		// AudioSource.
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
			// The second check means the gangster must still be within range 1.1 s after the press
			// for the blow to count.
			if (distance <= 0.9)
			{
				// Front3's static flag is cleared during police1's 1 s hit reaction and then set
				// back.
				Front3.canFight=false;
				police1.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
				Front3.canFight=true;
				life--;
				// With lifeCount 2, the first blow hides playerLife[1] and lowers the count to 1,
				// and the second hides playerLife[0] and runs the death branch.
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
					police1.GetComponent<Front3>().enabled=false;
					police1.GetComponent<Back3>().enabled=false;
					police1.GetComponent<Left3>().enabled=false;
					police1.GetComponent<Right3>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=4;
					n = 3;
					Front3.canFight=false;
					Right3.canFight=false;
					Left3.canFight=false;
					Back3.canFight=false;
					// All four Front3, Back3, Left3 and Right3 flags stay false through this 2 s
					// pause; afterwards the round object is hidden and Police4 takes over.
					yield return new WaitForSeconds (2);
			round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
						gangster.GetComponent<Police4>().enabled=true;
						gangster.GetComponent<Police3>().enabled=false;
					
				}
				
				
			}
			
			
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0.0f);
		a = true;
		
	}
	
	/// <summary>
	/// This follows the same steps as kill but swings with the stick animation; only Jumpp2 starts
	/// it.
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
				Front3.canFight=false;
				police1.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
				Front3.canFight=true;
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
					police1.GetComponent<Front3>().enabled=false;
					police1.GetComponent<Back3>().enabled=false;
					police1.GetComponent<Left3>().enabled=false;
					police1.GetComponent<Right3>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=4;
				n = 3;
					Front3.canFight=false;
					Right3.canFight=false;
					Left3.canFight=false;
					Back3.canFight=false;
					yield return new WaitForSeconds (2);
			round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
					gangster.GetComponent<Police4>().enabled=true;
					gangster.GetComponent<Police3>().enabled=false;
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
			// rewardPaid is static and reset in Start, so the reward is paid once per Police3
			// start.
			if (rewardPaid==false){
				PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + 100);
				tmCash.text = PlayerPrefs.GetInt ("myCash").ToString ();
				rewardPaid = true;
				// Setting the time scale to 0 also stalls any WaitForSeconds pending in the kill
				// or sound coroutines until time is restored.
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
