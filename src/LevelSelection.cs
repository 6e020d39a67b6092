/*
 * Shows the level-select screen, where the stored LevelOpen count decides how many level entries
 * become clickable. A mouse click raycasts into the scene and loads the scene named after the hit
 * collider. The back button and Android Escape both return to the previous build index.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public bool check;
	public GameObject backBtn;
	public GameObject loading;
	public GameObject left,rite,secpart1,secpart2,lev;
	RaycastHit hit;
	public GameObject[] levels;
	public int levelOpen;
	
	public AudioClip bsound;
	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;
	
	void Awake(){
		Debug.Log (PlayerPrefs.GetInt ("LevelOpen"));
		
		
		// Normalises the stored count: a missing key reads 0 and becomes 1; a stored 16 becomes
		// 15.
		if(PlayerPrefs.GetInt ("LevelOpen")==0){
			
			PlayerPrefs.SetInt("LevelOpen",1);
			
		}

		if(PlayerPrefs.GetInt ("LevelOpen")==16){
			
			PlayerPrefs.SetInt("LevelOpen",15);
			
		}


		levelOpen = PlayerPrefs.GetInt ("LevelOpen");
	}

	void Start () {
		
		
		if(Application.platform == RuntimePlatform.Android)
		{			
			this.exitClass = new AndroidJavaClass( "com.unity.exitdialog.MainActivity" );
			this.exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			this.exitClassObject.Call("CreateExitDialog");
		}
		
	}

	void Update () {
		
		if(Input.GetKeyUp(KeyCode.Escape)  && Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel(Application.loadedLevel - 1);
		}
		
		// Runs every frame for the first levelOpen entries, so levels needs at least that many
		// elements.
		for (int i =0; i < levelOpen; i++) {
			levels [i].GetComponent<BoxCollider> ().enabled = true;
			levels [i].GetComponent<SpriteRenderer>().enabled=false;
		}
		check = Physics.Raycast (Camera.main.ScreenPointToRay (
			Input.mousePosition), out hit);
		if (check) {
			if (Input.GetMouseButtonDown (0)) {
				
				audio.PlayOneShot(bsound);
				
				// Level objects must be named exactly after their scenes; clicks on left or rite
				// load nothing here.
				if (hit.collider != null && hit.collider.gameObject != backBtn &&hit.collider.gameObject != left && hit.collider.gameObject != rite) {
					
					loading.SetActive (true);
					Application.LoadLevel (hit.collider.name);
				}
				if(hit.collider.gameObject == backBtn){
					Application.LoadLevel(Application.loadedLevel-1);
				}

			}
		}
	}
}
