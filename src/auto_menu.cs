using UnityEngine;

public class auto_menu : MonoBehaviour {

	// Use this for initialization
	private int level;
	public GameObject[] images;
	public GameObject auto;
	void Start () {
		level = PlayerPrefs.GetInt ("levels",0);
		for(int i=0;i<images.Length;i++){
			
			// Hidden up to the saved level, as load6(i+1) plays it; index 0 is always hidden.
			if(i <= level || i==0){
				images[i].SetActive(false);
			}else{
				images[i].SetActive(true);
			}
		}
		GameObject.FindGameObjectWithTag ("add").GetComponent<AdManager> ().show_banner ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void load6(int level_number){
		GameObject.FindGameObjectWithTag ("add").GetComponent<AdManager> ().show_banner ();
		// level_number is 1-based: level_number 3 needs a level of at least 2 and saves 2.
		if(level_number-1<=level){
			auto.SetActive(true);
			PlayerPrefs.SetInt("selected_levels",level_number-1);
			Application.LoadLevel("auto_game");
		}
	}
}
