/*
 * Each frame Update refreshes distance and the officer counter; Jumpp, the message a button sends,
 * plays a punch and, within 4.5 units, starts kill. After 1.1 s kill hides one of the officer's
 * life icons, and at the last icon it fells him, stops all four sides and shows success. Reaching
 * the destination pays 100 cash once; a "fail"-tagged collider shows failure; both pause.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Last stage of the Police7 chain, enabled by Police9 when its officer falls. It punches police,
/// and when his life icons run out the success dialog follows.
/// </summary>
public class Police10 : MonoBehaviour {
	public GameObject controls;
	public GameObject[] cashAnim;
	public TextMesh tmCash;
	public GameObject gangster;
	public GameObject police;
	public float distance;
	public bool a;
	public GameObject[] playerLife;
	public GameObject lifebar;
	public TextMesh policeman;
	public int lifeCount;
	public int n;
	/// <summary>
	/// Static, so a single reward is shared by every instance; Start clears it, because statics
	/// outlive the level.
	/// </summary>
	static bool rewardPaid = false;

	void Start () {
		n = 3;
		a = true;
		rewardPaid = false;
	}

	void Update () {
		policeman.text = n.ToString ();
		distance = Vector3.Distance (gangster.transform.position, police.transform.position);
	}

	void Jumpp () {
		gangster.animation.CrossFade ("punch");
		// a blocks a second kill until the first one ends; taps out of range still play the punch.
		if (distance <= 4.5 && a) {
			Debug.Log ("distance of gangssteris =" + distance);
			gangster.transform.LookAt (police.transform);
			StartCoroutine ("kill");
			a = false;
		}
	}

	IEnumerator kill () {
		yield return new WaitForSeconds (1);
		if (distance <= 4.5) {
			gangster.animation.CrossFade ("punch");
			yield return new WaitForSeconds (0.1f);
			if (distance <= 4.5) {
				// Clearing the static Front.canFight holds every Front instance for the 1 s hit.
				Front.canFight = false;
				police.animation.CrossFade ("hit");
				yield return new WaitForSeconds (1);
				Front.canFight = true;
				// With lifeCount 3 this hides icon 2 and lowers the count to 2; at 1 the officer
				// falls instead.
				playerLife [lifeCount - 1].SetActive (false);
				if (lifeCount > 1) {
					lifeCount--;
				} else {
					police.animation.CrossFade ("death");
					police.GetComponent<BoxCollider> ().enabled = false;
					lifebar.SetActive (false);
					n = 4;
					Front.canFight = false;
					Right.canFight = false;
					Left.canFight = false;
					Back.canFight = false;
					yield return new WaitForSeconds (2);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
					// yield break skips resetting a, so no later tap starts kill.
					yield break;
				}
			}
		}
		gangster.animation.CrossFade ("idle");
		yield return new WaitForSeconds (0);
		a = true;
	}

	void OnControllerColliderHit (ControllerColliderHit hit) {
		Debug.Log (hit.collider.name);
		if (hit.collider.name == "destination") {
			if (!rewardPaid) {
				PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + 100);
				tmCash.text = PlayerPrefs.GetInt ("myCash").ToString ();
				rewardPaid = true;
				// A timeScale of 0 makes deltaTime 0, which freezes movement and WaitForSeconds
				// timers.
				Time.timeScale = 0;
				GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
				controls.SetActive (false);
			}
		}
		if (hit.collider.tag == "fail") {
			GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
			Time.timeScale = 0;
			controls.SetActive (false);
		}
	}
}
