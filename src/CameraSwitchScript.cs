/*
 * A clickable sprite toggles the object tagged innerCamera. On a mouse press over this object, as
 * judged by Mybutton.HitChecker against UpperCamera, it plays clip, flips FlagForCameraChange,
 * applies that flag to InsideCamera and swaps the sprite between cam1 and cam2.
 */
using UnityEngine;

public class CameraSwitchScript : MonoBehaviour {
	bool FlagForCameraChange=false;

	public GameObject InsideCamera;
	public Camera UpperCamera;
	public Transform aimSprite;
	bool checkCamera=false;
	public AudioClip clip;
	public Sprite cam1;
	public Sprite cam2;
	public GameObject dashBoard;

	void Awake(){
		InsideCamera = GameObject.FindWithTag ("innerCamera");

	}
	void Start () {
		// UpperCamera is looked up only on levels 20 and below; on other levels, the Inspector
		// value stays.
		if(Application.loadedLevel<=20)
			UpperCamera = GameObject.FindWithTag ("MainCamera").camera;
		cam1 = gameObject.GetComponent<SpriteRenderer> ().sprite;
	}
	
	private void Update(){
		if(Input.GetMouseButtonDown(0))
		{

				if(Mybutton.HitChecker(transform.gameObject,UpperCamera))
					{
					audio.PlayOneShot(clip);
					if(FlagForCameraChange==false)
					{
						FlagForCameraChange=true;
						InsideCamera.SetActive(FlagForCameraChange);
						gameObject.GetComponent<SpriteRenderer> ().sprite=cam2;



					}
					
					else
					{
						FlagForCameraChange=false;
						InsideCamera.SetActive(FlagForCameraChange);
						gameObject.GetComponent<SpriteRenderer> ().sprite=cam1;
					}
				}
		}
	}
	public void CameraEnableDisable(bool active)
	{
		InsideCamera.SetActive(active);
	}
}
