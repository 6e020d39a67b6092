/*
 * Runs one police officer's counterattack against the gangster. Each frame it casts a 6-unit ray
 * to the object's local left from an offset point. When that ray hits anything, the two are within
 * 4.5 units and no attack is pending, it starts kill. kill swings after 1 s and lands 1 s later if
 * still in range and canFight holds. Each landed hit removes one life icon; on the last one it
 * disables the joystick and hit button and shows the failed dialog.
 */
using UnityEngine;
using System.Collections;

public class Left : MonoBehaviour {

	 private RaycastHit lefthit;
	private Ray ray;
	
	
	public bool a;
	/// <summary>
	/// Static, so every Left instance shares it; each Start resets it to true.
	/// </summary>
	public static bool canFight;
	public GameObject[]playerLife;
	
	public GameObject gangster;
	public GameObject police;
	
	public GameObject joystick;
	public GameObject hitbutton;
	
	public int lifeCount;
	public float distance;
	public Vector3 leftoffSets;
	int life=150;
	void Start () {
	
		a=true;
		canFight=true;
	}
	
	// Update is called once per frame
	void Update () {
			
			Vector3 left = transform.TransformDirection (Vector3.left);
			
			
			Debug.DrawRay (transform.position + new Vector3 (leftoffSets.x, leftoffSets.y, leftoffSets.z), left, Color.red);	
			
			
			
			distance = Vector3.Distance (gangster.transform.position, police.transform.position);
			
			Debug.Log ("distance of police is=" + distance);
			if (Physics.Raycast (transform.position + new Vector3 (leftoffSets.x, leftoffSets.y, leftoffSets.z), left, out lefthit, 6) && distance <= 4.5 && a == true) {
				police.transform.LookAt (gangster.transform);
				StartCoroutine ("kill");
				
				// a stays false until kill ends, 5 s after a miss, and for good once the gangster
				// dies.
				a = false;
			}
		

	}
	
	
	IEnumerator kill()
	{
		yield return new WaitForSeconds (1f);
		// canFight false, set from Kill_7 while the opponent is hit or dead, skips the swing
		// entirely.
		if (distance <= 4.5 && canFight == true) {
			police.transform.LookAt (gangster.transform);
			police.animation.CrossFade ("punch");
			yield return new WaitForSeconds (1f);
			// Rechecked after the 1 s windup; a miss here frees a at once, without the 5 s idle
			// pause.
			if (distance <= 4.5 && canFight == true) {
				gangster.animation.CrossFade ("hit");
				
				yield return new WaitForSeconds (1f);
				life = life - 1;
				
				playerLife [lifeCount - 1].SetActive (false);
			
				if (lifeCount > 1) {
					
					lifeCount = lifeCount - 1;
				} 
				else {
					
					gangster.animation.CrossFade ("death");
					
					joystick.SetActive (false);
					hitbutton.SetActive (false);
					yield return new WaitForSeconds (2f);
					GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
					yield break;
				}
				
			}
			a = true;
			
		} 
		
		else if (canFight == true) {
			police.animation.CrossFade ("idle");
			yield return new WaitForSeconds (5f);
			a = true;
		}
	}
	
}
