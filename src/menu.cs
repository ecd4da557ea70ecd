/*
 * Each frame shows Play or locked for cur_car, and select_car saves it and loads the game scene.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	// Use this for initialization
	public GameObject  locked;
	public GameObject  Play;
	public int cur_car = 1;
	private int unlocks;
	private float dis;
	void Start () {
		// A saved distance of 120 gives 1 + 2 = 3 unlocked cars.
		unlocks = 1 + (int)PlayerPrefs.GetFloat ("distance", 0) / 50 ;
	}
	
	// Update is called once per frame
	void Update () {
		unlocked ();
	}
	public void unlocked(){
		if (cur_car > unlocks){
			Play.SetActive(false);
			locked.SetActive(true);
			
		}else{
			locked.SetActive(false);
			Play.SetActive(true);
			
		}
	}
	public void select_car(){
		PlayerPrefs.SetInt ("car", cur_car);
		Application.LoadLevel ("game");
	}
	
}
