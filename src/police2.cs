/*
 * Runs the gangster's melee fight against police1 and passes the fight to Police3 when police1
 * falls. Update measures the gap between the two every frame. Jumpp and Jumpp2 swing a punch or
 * stick, queue its sound, and, within 0.9 units, start kill or kill2. Those coroutines wait,
 * recheck the gap, and on a landed blow hide one life icon. After the last icon, police2 and the
 * second life bar appear and Police3 replaces this component. Touching the destination or a fail
 * collider pauses the game and shows a dialog.
 */
using UnityEngine;
using System.Collections;

public class Police2 : MonoBehaviour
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
	/// <summary>
	/// Jumpp and Jumpp2 clear this flag when they start a kill coroutine, and the coroutine sets it
	/// again at its end, so only one kill or kill2 runs at a time.
	/// </summary>
	public bool a;
	public bool s;
	public bool s1;
	public GameObject[]playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;
	public TextMesh policeman;
	/// <summary>
	/// This is the 1-based count of life icons still shown; it must stay between 1 and
	/// playerLife.Length, because the coroutines read playerLife[lifeCount-1].
	/// </summary>
	public int lifeCount;
	private int life = 150;
	private static bool val2;
	public int n;
	static bool rewardPaid = false;
	void Start ()
	{
		n=1;
		a=true;
		rewardPaid = false;
		val2 = false;
		s=true;
		s1=true;
	}
	void Update ()
	{

		policeman.text=n.ToString();
		distance = Vector3.Distance (gangster.transform.position, police1.transform.position);
	}
	void Jumpp ()
	{

		gangster.animation.CrossFade ("punch");
		if(s)
		{
			// Coroutines here are started by name string, so renaming sound, sound1, kill or kill2
			// breaks these calls without any compile error.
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
		// This is rechecked after the 1 s wait. If the gangster has moved beyond 0.9 units, no hit
		// lands, and the coroutine only returns to idle and clears the guard.
		if (distance <= 0.9)
		{
			gangster.animation.CrossFade ("punch");
			yield return new WaitForSeconds (0.1f);
			if (distance <= 0.9)
			{
				Front2.canFight=false;
				police1.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
			Front2.canFight=true;
				life--;
				// With lifeCount 3, three landed blows hide playerLife[2], [1] and [0]. The third
				// finds lifeCount at 1 and takes the death branch instead of decrementing.
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount > 1)
				{
					lifeCount--;
				}
				else{
					police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front2>().enabled=false;
					police1.GetComponent<Back2>().enabled=false;
					police1.GetComponent<Left2>().enabled=false;
					police1.GetComponent<Right2>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=3;
				n = 2;
					Front2.canFight=false;
					Right2.canFight=false;
					Left2.canFight=false;
					Back2.canFight=false;
					yield return new WaitForSeconds (2);
			round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
						// Police3 is enabled before this component is disabled. Disabling a
						// component does not stop its running coroutines, so the idle crossfade
						// and the guard reset below still run.
						gangster.GetComponent<Police3>().enabled=true;
						gangster.GetComponent<Police2>().enabled=false;
		
				
				}
			
				
			}
		
		
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0.0f);
		a = true;
		
	}

	IEnumerator kill2 ()
	{
		yield return new WaitForSeconds (1);
		if (distance <= 0.9)
		{
			gangster.animation.CrossFade ("stick");
			yield return new WaitForSeconds (0.1f);
			if (distance <= 0.9)
			{
				Front2.canFight=false;
				police1.animation.CrossFade ("hit");
				audio.clip = hitsound;
				audio.PlayOneShot (hitsound);
				yield return new WaitForSeconds (1.0f);
			Front2.canFight=true;
				life--;
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount > 1)
				{
					lifeCount--;
				}
				else{
					police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot (hitsound);
					police1.GetComponent<BoxCollider>().enabled=false;
					police1.GetComponent<Front2>().enabled=false;
					police1.GetComponent<Back2>().enabled=false;
					police1.GetComponent<Left2>().enabled=false;
					police1.GetComponent<Right2>().enabled=false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=3;
				n = 2;
					Front2.canFight=false;
					Right2.canFight=false;
					Left2.canFight=false;
					Back2.canFight=false;
					yield return new WaitForSeconds (2);
			round.SetActive(false);
					police1.GetComponent<Animation>().enabled=false;
					gangster.GetComponent<Police3>().enabled=true;
					gangster.GetComponent<Police2>().enabled=false;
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
			// rewardPaid is static and reset in Start, so the 100 cash is added only on the first
			// touch.
			if (rewardPaid==false){
				PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + 100);
				tmCash.text = PlayerPrefs.GetInt ("myCash").ToString ();
				rewardPaid = true;
				Time.timeScale = 0;
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
				controls.SetActive(false);
			}
		}
		// Unlike the destination branch, this has no once-only flag, so each contact with a
		// fail-tagged collider calls Dia_Failed again.
		if (hit.collider.tag == "fail") {
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
			controls.SetActive (false);
		}
	}
	
}
