/*
 * Runs the player's side of a melee fight against one police officer and the end-of-route outcome.
 * Update keeps the gangster-to-officer distance current. The two attack handlers, Jumpp and
 * Jumpp2, play an animation and a delayed sound. Within 0.9 units they launch kill or kill2, which
 * recheck the range after each wait and knock out one life icon per landed hit. On the last icon
 * the coroutine plays the death, clears every side's static canFight flag and shows the success
 * dialog. Touching the destination or a fail collider also ends the level: it pauses time and
 * hides the controls.
 */
using UnityEngine;
using System.Collections;


public class Kill_7 : MonoBehaviour
{
	
	public GameObject controls;
	public GameObject[] cashAnim;
	public AudioClip punchSound;
	public AudioClip sticksound;
	public AudioClip hitsound;
	public TextMesh tmCash;
	public GameObject gangster;
	public GameObject police;
	public float distance;
	public bool a;
	/// <summary>
	/// s and s1 are cleared while sound or sound1 is waiting, so repeated taps during that delay
	/// start no second copy of the same sound.
	/// </summary>
	public bool s;
	public bool s1;
	public GameObject[]playerLife;
	public GameObject lifebar;
	public TextMesh policeman;
	/// <summary>
	/// Opponent life icons left; kill and kill2 hide playerLife[lifeCount-1], so it must start
	/// between 1 and playerLife.Length.
	/// </summary>
	public int lifeCount;
	private static bool val2;
	/// <summary>
	/// Written to policeman every frame: 3 while the fight runs, 4 once the officer dies.
	/// </summary>
	public int n;
	int life=150;
	

	static bool rewardPaid=false;


	void  Start ()
	{
		n=3;
		this.a=true;
		rewardPaid=false;
		val2=false;
		this.s=true;
		this.s1=true;
		
		 
	}
	
	
	void Update ()
	{
		
		policeman.text = n.ToString();
		// Refreshed every frame so kill and kill2 read the current gap when they recheck it after
		// each wait.
		this.distance = Vector3.Distance(gangster.transform.position, police.transform.position);
	
	}

	void Jumpp()
	{
		
		gangster.animation.CrossFade("punch");
		
		if (this.s == true) {
			
			StartCoroutine("sound");

		}
		// a allows one strike at a time; kill and kill2 set it back to true when they end, hit or
		// miss, but not once the officer is dead.
		if (this.distance <= 0.9 && a==true) 
		{
			
			Debug.Log("distance of gangssteris =" + this.distance);
			gangster.transform.LookAt(police.transform);
			
			
			StartCoroutine("kill");
			this.a=false;
		}
		
	}
	IEnumerator sound()
	{
		s=false;
		yield return new WaitForSeconds(0.5f);
		
		audio.clip=punchSound;
		
		this.audio.PlayOneShot(punchSound);
		s=true;
	}


	void Jumpp2()
	{
		gangster.animation.CrossFade("stick");
		if (this.s1 == true) {
			
			StartCoroutine("sound1");
			
		}
		if (this.distance <= 0.9 && a==true) 
		{
			Debug.Log("distance of gangssteris =" + this.distance);
			
			gangster.transform.LookAt(police.transform);
			

			
			StartCoroutine("kill2");
			this.a=false;
		}

		
		
	}
	IEnumerator sound1()
	{
		s1=false;
		yield return new WaitForSeconds(1.1f);
		audio.clip=sticksound;
		this.audio.PlayOneShot(sticksound);
		s1=true;
	}

	IEnumerator kill()
	{
		
		// The strike lands only if the gap is still 0.9 or less after 1 s and again after a
		// further 0.1 s; if the officer steps away in between, control falls through to idle and
		// frees a.
		yield return new WaitForSeconds(1);
		if (this.distance <= 0.9 )
		{
			
			gangster.animation.CrossFade("punch");

				yield return new WaitForSeconds(0.1f);
			if (this.distance <= 0.9 )
			{

						// Front.canFight is held false during the opponent's hit reaction and set
						// back one second later.
						Front.canFight=false;

			
				
					police.animation.CrossFade("hit");
				audio.clip=hitsound;
				this.audio.PlayOneShot(hitsound);
					
					
					yield return new WaitForSeconds(1f);

				Front.canFight=true;


				// With lifeCount 3, the first two hits hide playerLife[2] and playerLife[1] and
				// drop the count to 1; the third hides playerLife[0] and takes the death branch.
				life=life-1;
				playerLife[lifeCount-1].SetActive(false);
				if(lifeCount>=2)
				{
					lifeCount=lifeCount - 1;
				}
				else                
				{

					police.animation.CrossFade("death");
					audio.clip=hitsound;
					this.audio.PlayOneShot(hitsound);
					lifebar.SetActive(false);
					n=4;

					// Left.kill swings only while its canFight is true, so clearing all four flags
					// stops counterattacks after the win.
					Front.canFight=false;
					Right.canFight=false;
					Left.canFight=false;
					Back.canFight=false;
					yield return new WaitForSeconds(2f);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
					yield break;
				}

			}

		}
		
			gangster.animation.CrossFade("idle");
			
				
		yield return new WaitForSeconds(0);
		this.a = true;
		
	}

	/// <summary>
	/// Same timing, range checks, life handling and win path as kill, with the stick animation; a
	/// change to one needs the same change in the other.
	/// </summary>
	IEnumerator kill2()
	{
		
		yield return new WaitForSeconds(1);
		if (this.distance <= 0.9 )
		{
			
				gangster.animation.CrossFade("stick");

				yield return new WaitForSeconds(0.1f);
			if (this.distance <= 0.9 )
			{
				// Only Front's flag is paused during the hit reaction; Right, Left and Back keep
				// theirs until the win.
				Front.canFight=false;
			
				police.animation.CrossFade("hit");
				audio.clip=hitsound;
				this.audio.PlayOneShot(hitsound);
				

					yield return new WaitForSeconds(1);
				Front.canFight=true;
				
					life=life-1;
				playerLife[lifeCount-1].SetActive(false);
					
				if(lifeCount>=2)
				{
					lifeCount=lifeCount - 1;
				}
				else                
				{
					
					police.animation.CrossFade("death");
					audio.clip=hitsound;
					this.audio.PlayOneShot(hitsound);
					lifebar.SetActive(false);
					n=4;
					
					Front.canFight=false;
					Right.canFight=false;
					Left.canFight=false;
					Back.canFight=false;
					yield return new WaitForSeconds(2f);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
					yield break;
				}

			}

		}
			
			gangster.animation.CrossFade("idle");
			
				
		yield return new WaitForSeconds(0);
		this.a = true;
		
		
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Debug.Log(hit.collider.name);
		// rewardPaid lets the reward pay once per scene load: myCash 250 becomes 350.
		if(hit.collider.name == "destination" )
		{
			Debug.Log(hit.collider.name);
			if (!rewardPaid)
			{
				PlayerPrefs.SetInt("myCash", PlayerPrefs.GetInt("myCash")+100);
				tmCash.text = PlayerPrefs.GetInt("myCash").ToString();
				rewardPaid = true;	
				// A time scale of 0 also halts WaitForSeconds in running coroutines, so pending
				// strike and counterattack timers stop here.
				Time.timeScale = 0;
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
				this.controls.SetActive(false);
			}
		}
		// Unlike the destination branch, this has no once-only flag and runs on every contact with
		// a fail-tagged collider.
		if (hit.collider.tag == "fail")
		{
			
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
			
			Time.timeScale = 0;
			this.controls.SetActive(false);
		}

		
	}
	
}
