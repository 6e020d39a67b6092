/*
 * Plays a timed scene ending: after 16 s the dog jumps and the gangster dies.
 */
using UnityEngine;
using System.Collections;

public class MainEffect : MonoBehaviour {
	public GameObject dog;
	public GameObject gangster;
	void Start () {
		StartCoroutine ("stop", 1f);
	}
	
	
	void Update () {
		
	}
	
	IEnumerator stop(float f)
	{
		yield return new WaitForSeconds (16f);
		dog.animation.Play ("jump");
		// CharterScript1 is switched off on the gangster first and on the dog 0.2 s later, then on
		// both again after 1 s.
		gangster.gameObject.GetComponent<CharterScript1>().enabled=false;
		yield return new WaitForSeconds (0.2f);
		dog.gameObject.GetComponent<CharterScript1>().enabled=false;
		gangster.animation.Play("death");
		yield return new WaitForSeconds (1f);
		
		dog.GetComponent<CharterScript1>().enabled=false;
		gangster.GetComponent<CharterScript1>().enabled=false;
		
	}
}
