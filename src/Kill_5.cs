/*
 * Runs the stage after Kill_4. Kill_4 enables this component, and on police1's defeat this one
 * enables Kill_6 and disables itself. Update measures the gangster's distance to this component's
 * police1 and writes n to policeman. Jumpp and Jumpp2 swing and, in range while a is true, start
 * kill or kill2. Those coroutines use playerLife and lifeCount as the hit count and toggle the
 * static canFight flags of Front2, Right2, Left2 and Back2. The collision handler pays the
 * destination reward once and pauses time on destination or fail contacts.
 */
using System.Collections;
using UnityEngine;

public class Kill_5 : MonoBehaviour
{
	public GameObject controls;
	
	public GameObject[] cashAnim;
	public AudioClip punchSound;
	public AudioClip sticksound;
	public AudioClip hitsound;
	
	public TextMesh tmCash;

    public GameObject gangster;
    public GameObject police1;
    public GameObject police2;
    public GameObject round;
    /// <summary>
    /// Refreshed only while this component is enabled; the damage coroutines compare it with 0.9
    /// after each wait.
    /// </summary>
    public float distance;

    /// <summary>
    /// Set false when a damage coroutine starts and true when it reaches its idle lines, so
    /// overlapping kills cannot start.
    /// </summary>
    public bool a;
	/// <summary>
	/// A false value means a sound coroutine is already waiting, so no new one starts.
	/// </summary>
	public bool s;
	public bool s1;
    
    public GameObject[] playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;
    public TextMesh policeman;
    private int life = 150;
    /// <summary>
    /// Needs to begin between 1 and playerLife.Length; each landed hit hides playerLife[lifeCount -
    /// 1].
    /// </summary>
    public int lifeCount;

    /// <summary>
    /// Starts at 1 and becomes 2 when police1 falls.
    /// </summary>
    public int n;
    void Start()
    {
		n = 1;
        a = true;
        // Each class keeps its own static flag, so resetting this one leaves Kill_4's flag
        // unchanged.
        rewardPaid = false;
        val2 = false;
		this.s = true;
		s1 = true;
    }

	static bool rewardPaid = false;
	private static bool val2;
	
    void Update()
    {
		policeman.text = n.ToString();
        distance = Vector3.Distance(gangster.transform.position, police1.transform.position);
    }

    void Jumpp()
    {
        gangster.animation.CrossFade("punch");
		if(this.s)
		{
			StartCoroutine("sound");
		}
		// The swing animation and sound run on every call; damage needs both the range and a.
		if (distance <= 0.9f && a)
		{
			Debug.Log("distance of gangssteris =" + distance);
			gangster.transform.LookAt(police1.transform);
			StartCoroutine("kill");
			a = false;
		}	
	}
		
	IEnumerator sound()
	{
		this.s = false;	
		// Scaled time, so the delay waits while Time.timeScale is 0.
		yield return new WaitForSeconds(0.5f);
		audio.clip = punchSound;
		audio.PlayOneShot(punchSound);
		this.s = true;
	}
		
	void Jumpp2()
    {
        gangster.animation.CrossFade("stick");
		if(s1)
		{
			StartCoroutine("sound1");
		}
		
		if (distance <= 0.9f && a)
		{
			Debug.Log("distance of gangssteris =" + distance);
			gangster.transform.LookAt(police1.transform);
			StartCoroutine("kill2");
			a = false;
		}
    }
		
	IEnumerator sound1()
	{
		s1 = false;	
		// The stick sound waits 1.1 seconds, longer than the punch sound's 0.5.
		yield return new WaitForSeconds(1.1f);
		audio.clip = sticksound;
		audio.PlayOneShot(sticksound);
		s1 = true;
	}

    /// <summary>
    /// Range is confirmed after 1 second and again 0.1 second later before the hit counts. Example
    /// with lifeCount 4: four landed hits hide playerLife[3] down to [0], and the fourth runs the
    /// handoff.
    /// </summary>
    IEnumerator kill()
    {
        yield return new WaitForSeconds(1f);
        if (distance <= 0.9f)
        {
            gangster.animation.CrossFade("punch");
            yield return new WaitForSeconds(0.1f);

            if (distance <= 0.9f)
            {
                // Front2.canFight is false during the 1 second hit reaction and true again
                // afterwards.
                Front2.canFight = false;
                police1.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot(hitsound);
                yield return new WaitForSeconds(1f);
                Front2.canFight = true;
                life--;
                playerLife[lifeCount - 1].SetActive(false);
                if (lifeCount > 1)
                    lifeCount--;
                else
                {
                    police1.animation.CrossFade("death");
			      	audio.clip = hitsound;
			      	audio.PlayOneShot(hitsound);
					// Disables police1's collider and its Front2, Back2, Left2 and Right2
					// components before police2 is activated.
					police1.GetComponent<BoxCollider>().enabled = false;
					police1.GetComponent<Front2>().enabled = false;
					police1.GetComponent<Back2>().enabled = false;
					police1.GetComponent<Left2>().enabled = false;
					police1.GetComponent<Right2>().enabled = false;
					police2.SetActive(true);
                    lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					// Set to 3 here, following the 2 that Kill_4 assigns.
					TargetPod.arrowTar = 3;
                    n = 2;
                    Front2.canFight = false;
                    Right2.canFight = false;
                    Left2.canFight = false;
                    Back2.canFight = false;
                    yield return new WaitForSeconds(2f);
					// These steps run 2 seconds after the death starts.
					round.SetActive(false);
					police1.GetComponent<Animation>().enabled = false;
					// Enabling Kill_6 hands control onward. Disabling Kill_5 halts its Update, but
					// this coroutine keeps running to the idle lines below.
					gangster.GetComponent<Kill_6>().enabled = true;
					gangster.GetComponent<Kill_5>().enabled = false;
                }
            }
        }
        // Runs after a miss and also after the handoff, since no yield break precedes it; a is set
        // true either way.
        gangster.animation.CrossFade("idle");
        yield return new WaitForSeconds(0.0f);

		
        a = true;
    }

		
    /// <summary>
    /// Mirrors kill, with the stick animation on the confirming swing.
    /// </summary>
    IEnumerator kill2()
    {
        yield return new WaitForSeconds(1f);
        if (distance <= 0.9f)
        {
            gangster.animation.CrossFade("stick");
            yield return new WaitForSeconds(0.1f);

            if (distance <= 0.9f)
            { 
                Front2.canFight = false;
                police1.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot(hitsound);
                yield return new WaitForSeconds(1f);
				
                Front2.canFight = true;
                life--;
                playerLife[lifeCount - 1].SetActive(false);

                if (lifeCount > 1)
                    lifeCount--;
                else
                {
                    police1.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot(hitsound);
					police1.GetComponent<BoxCollider>().enabled = false;
					police1.GetComponent<Front2>().enabled = false;
					police1.GetComponent<Back2>().enabled = false;
					police1.GetComponent<Left2>().enabled = false;
					police1.GetComponent<Right2>().enabled = false;
					police2.SetActive(true);
                    lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar = 3;
                    n = 2;
                    Front2.canFight = false;
                    Right2.canFight = false;
                    Left2.canFight = false;
                    Back2.canFight = false;
                    yield return new WaitForSeconds(2f);
					round.SetActive(false);
					police1.GetComponent<Animation>().enabled = false;
					gangster.GetComponent<Kill_6>().enabled = true;
					gangster.GetComponent<Kill_5>().enabled = false;
                }
            }
        }
        gangster.animation.CrossFade("idle");
        yield return new WaitForSeconds(0.0f);
        a = true;
    }
	
	/// <summary>
	/// Called by Unity for CharacterController contacts. The fail branch has no guard and repeats
	/// on every contact with a fail-tagged collider.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{ 	
		Debug.Log(hit.collider.name);
		if(hit.collider.name == "destination"){
			Debug.Log(hit.collider.name);
			if(rewardPaid == false)
			{
				// A missing myCash key reads as 0, so the first reward stores 100.
				PlayerPrefs.SetInt("myCash", PlayerPrefs.GetInt("myCash") + 100); 
				tmCash.text = PlayerPrefs.GetInt("myCash").ToString();
				rewardPaid = true;
				// Zero time scale also holds any kill or sound coroutine that is still waiting.
				Time.timeScale = 0;
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
				controls.SetActive(false);
			}
		}
		if(hit.collider.tag == "fail"){
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
			Time.timeScale = 0;
			controls.SetActive(false);
		}
	}
}
