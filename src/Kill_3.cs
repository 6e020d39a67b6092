/*
 * Runs a melee fight between the gangster and the police object, and ends the level either when
 * the fight is won or when the gangster touches certain colliders. Update refreshes distance every
 * frame. Jumpp and Jumpp2 swing a punch or stick, and when the gangster is within 0.9 units and a
 * is true they start kill or kill2. Each landed hit hides one playerLife entry. The final hit
 * plays the death, clears the static canFight flags of Front, Right, Left and Back, and requests
 * the success dialog. Touching a destination or fail collider ends the level by setting
 * Time.timeScale to 0.
 */
using System.Collections;
using UnityEngine;

public class Kill_3 : MonoBehaviour
{
	
	public GameObject controls;
	
	public GameObject[] cashAnim;
	public AudioClip punchSound;
	public AudioClip sticksound;
	public AudioClip hitsound;
	
	public TextMesh tmCash;

    public GameObject gangster;
    public GameObject police;
    /// <summary>
    /// The hit coroutines read this again after each wait, so walking out of 0.9 range during a
    /// wait cancels that hit.
    /// </summary>
    public float distance;

    /// <summary>
    /// a is cleared when a kill coroutine starts and set again only when that coroutine reaches its
    /// idle lines, so only one kill or kill2 runs at a time.
    /// </summary>
    public bool a;
	/// <summary>
	/// s and s1 stay false while a sound coroutine waits, so rapid swings start at most one punch
	/// and one stick sound per delay.
	/// </summary>
	public bool s;
	public bool s1;
    
    public GameObject[] playerLife;
    public GameObject lifebar;
    public TextMesh policeman;
    private int life = 150;
    /// <summary>
    /// Hits still needed, set outside this class; it must lie between 1 and playerLife.Length
    /// because each hit hides playerLife[lifeCount - 1].
    /// </summary>
    public int lifeCount;

    /// <summary>
    /// Written to policeman every frame; starts at 2 and becomes 3 on the final hit.
    /// </summary>
    public int n;
    void Start()
    {
		n = 2;
        a = true;
        // rewardPaid is static, so every Kill_3 instance shares it; resetting it here lets a new
        // instance pay the destination reward once.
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
        distance = Vector3.Distance(gangster.transform.position, police.transform.position);
    }

    void Jumpp()
    {
        // The animation and sound play on every call; only the damage is gated by range and a.
        gangster.animation.CrossFade("punch");
		if(this.s)
		{
			StartCoroutine("sound");
		}
		if (distance <= 0.9f && a)
		{
			Debug.Log("distance of gangssteris =" + distance);
			gangster.transform.LookAt(police.transform);
			StartCoroutine("kill");
			a = false;
		}	
	}
		
	IEnumerator sound()
	{
		this.s = false;	
		// WaitForSeconds counts scaled time, so this delay and those in kill stall while
		// Time.timeScale is 0.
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
			gangster.transform.LookAt(police.transform);
			StartCoroutine("kill2");
			a = false;
		}
    }
		
	IEnumerator sound1()
	{
		s1 = false;	
		yield return new WaitForSeconds(1.1f);
		audio.clip = sticksound;
		audio.PlayOneShot(sticksound);
		s1 = true;
	}

    /// <summary>
    /// Range is checked when Jumpp calls, after 1 second and after another 0.1 second. Example with
    /// lifeCount 3: the first hit hides playerLife[2], the second hides [1], and the third hides
    /// [0], finds lifeCount still 1 and takes the defeat branch.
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
                // Front.canFight is held false for the 1 second hit reaction and then restored.
                Front.canFight = false;
                police.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot(hitsound);
                yield return new WaitForSeconds(1f);
                Front.canFight = true;
                life--;
                playerLife[lifeCount - 1].SetActive(false);
                if (lifeCount > 1)
                    lifeCount--;
                else
                {
                    police.animation.CrossFade("death");
			      	audio.clip = hitsound;
			      	audio.PlayOneShot(hitsound);
                    lifebar.SetActive(false);
                    n = 3;
                    Front.canFight = false;
                    Right.canFight = false;
                    Left.canFight = false;
                    Back.canFight = false;
                    yield return new WaitForSeconds(2f);
                    GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
                    // Leaves a false, so Jumpp and Jumpp2 start no further kill coroutines after
                    // the defeat.
                    yield break;

                }
            }
        }
        gangster.animation.CrossFade("idle");
        yield return new WaitForSeconds(0.0f);

		
        a = true;
    }

		
    /// <summary>
    /// Same sequence as kill, but it replays the stick animation instead of the punch.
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
                Front.canFight = false;
                police.animation.CrossFade("hit");
				audio.clip = hitsound;
				audio.PlayOneShot(hitsound);
                yield return new WaitForSeconds(1f);
				
                Front.canFight = true;
                life--;
                playerLife[lifeCount - 1].SetActive(false);

                if (lifeCount > 1)
                    lifeCount--;
                else
                {
                    police.animation.CrossFade("death");
					audio.clip = hitsound;
					audio.PlayOneShot(hitsound);
                    lifebar.SetActive(false);
                    n = 3;
                    Front.canFight = false;
                    Right.canFight = false;
                    Left.canFight = false;
                    Back.canFight = false;
                    yield return new WaitForSeconds(2f);
					GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
					yield break;
                }
            }
        }
        gangster.animation.CrossFade("idle");
        yield return new WaitForSeconds(0.0f);
        a = true;
    }
	
	/// <summary>
	/// Unity calls this when this object's CharacterController touches a collider. Only the
	/// destination branch is guarded by rewardPaid; the fail branch requests Dia_Failed on every
	/// such contact.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{ 	
		Debug.Log(hit.collider.name);
		if(hit.collider.name == "destination"){
			Debug.Log(hit.collider.name);
			if(rewardPaid == false)
			{
				// GetInt returns 0 when myCash is missing, so the first reward stores 100.
				PlayerPrefs.SetInt("myCash", PlayerPrefs.GetInt("myCash") + 100); 
				tmCash.text = PlayerPrefs.GetInt("myCash").ToString();
				rewardPaid = true;
				// With timeScale 0, any kill or sound coroutine still waiting stops advancing.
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
