/*
 * Runs the gangster's fight against the first officer and the level's end triggers. Update keeps
 * the distance between the gangster and police1 current. Jumpp starts the kill coroutine only
 * within 4.5 units while a is set, and a stays false until kill finishes, so one attack runs at a
 * time. Each landed blow hides one playerLife entry; the last one kills police1, brings in police2
 * and passes control to the gangster's Police10 component. Touching the destination or a
 * fail-tagged collider pauses the game and opens a dialog.
 */
using UnityEngine;
using System.Collections;

public class Police9 : MonoBehaviour {

	public GameObject controls;	
	public GameObject[] cashAnim;
	public TextMesh tmCash;
	
	public GameObject gangster;
	public GameObject police1;
	public GameObject police2;
	public float distance;
    public bool a;
	public GameObject [] playerLife;
	public GameObject lifebar1;
	public GameObject lifebar2;
	public TextMesh policeman;
	
	private int life = 150;
	/// <summary>
	/// Count of playerLife entries still shown. kill hides index lifeCount-1, so it must stay
	/// between 1 and playerLife.Length.
	/// </summary>
	public int lifeCount;
	static bool val2;
	/// <summary>
	/// Shown in policeman every frame: 2 from Start, 3 once police1 falls.
	/// </summary>
	public int n;
	void Start () {
		n=2;
		a=true;
		rewardPaid=false;
		val2=false;
	}
	static bool rewardPaid=false;

	// Update is called once per frame
	void Update () {
		policeman.text=n.ToString();
		distance = Vector3.Distance(gangster.transform.position, police1.transform.position);
  
	}
	void Jumpp()
	{
		gangster.animation.CrossFade("punch");
		if (distance <= 4.5 && a)
		{   
			Debug.Log("distance of gangssteris ="+ distance);
			gangster.transform.LookAt(police1.transform);
			StartCoroutine("kill");
			a = false;
		}
	}
	IEnumerator kill()
	{
		yield return new WaitForSeconds(1);
		// Distance is checked again after each wait, so stepping out of range mid-swing cancels
		// the blow.
		if (distance <= 4.5)
		{   
			gangster.animation.CrossFade ("punch");
			yield return new WaitForSeconds(0.1f);
			if (distance <= 4.5)
			{
				// Front3.canFight is cleared for the one-second hit reaction and set back
				// afterwards.
				Front3.canFight=false;
				police1.animation.CrossFade("hit");
				yield return new WaitForSeconds(1);
				Front3.canFight=true;
				life--;
				playerLife[lifeCount-1].SetActive(false);
				
				// Example: lifeCount 3 hides playerLife[2] and drops to 2. At lifeCount 1 the else
				// branch ends the fight instead.
				if(lifeCount>1)
				{
					
					lifeCount--;
				}
				else{
					police1.animation.CrossFade("death");
					police1.GetComponent<BoxCollider>().enabled = false;		
					police1.GetComponent<Front3> ().enabled = false;
					police1.GetComponent<Back3> ().enabled = false;
					police1.GetComponent<Left3> ().enabled = false;
					police1.GetComponent<Right3> ().enabled = false;
					police2.SetActive(true);
					lifebar1.SetActive(false);
					lifebar2.SetActive(true);
					TargetPod.arrowTar=3;
					n=3;
					Front3.canFight=false;
					Right3.canFight=false;
					Left3.canFight=false;
					Back3.canFight=false;
					yield return new WaitForSeconds(2);
					police1.animation.enabled=false;
					gangster.GetComponent<Police10>().enabled = true;
					gangster.GetComponent<Police9>().enabled =false;
				}
			}
		}
		gangster.animation.CrossFade("idle");
		yield return new WaitForSeconds(0f);
		a = true;
	}

	void OnControllerColliderHit(ControllerColliderHit hit){
		Debug.Log(hit.collider.name);
		if(hit.collider.name == "destination")
		{
			Debug.Log(hit.collider.name);
			// rewardPaid keeps repeated contacts with the destination from paying the 100 cash more
			// than once. Start resets it.
			if(!rewardPaid)
			{
				
				PlayerPrefs.SetInt("myCash",PlayerPrefs.GetInt("myCash")+100);		
				tmCash.text=PlayerPrefs.GetInt("myCash").ToString();
				rewardPaid=true;
				// A timeScale of 0 pauses play and also stalls any WaitForSeconds still pending in
				// running coroutines.
				Time.timeScale=0;
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
				controls.SetActive(false);
			}
		}
		
		
		if(hit.collider.tag == "fail")
		{
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
			Time.timeScale=0;
			controls.SetActive(false);
		}
	}

} // End of class
