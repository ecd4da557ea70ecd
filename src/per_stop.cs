using UnityEngine;

public class per_stop : MonoBehaviour {
	private stops st;
	// Use this for initialization
	void Start () {
		st = GameObject.FindGameObjectWithTag ("stops").GetComponent<stops>();
		int selected_level = PlayerPrefs.GetInt ("selected_levels", 0);
		// selected_levels is 0-based from load6; above 0 the vehicle starts one unit above the
		// previous stop, and its own stop is the active one.
		if(selected_level > 0) {
			transform.position = new Vector3 (st.stop [selected_level-1].transform.position.x, st.stop [selected_level-1].transform.position.y + 1, st.stop [selected_level-1].transform.position.z);
			st.count = selected_level;
			st.stop [0].SetActive (false);
			st.stop [selected_level].SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnTriggerEnter(Collider col){
		Debug.Log ("hh");
		if (col.gameObject.tag == "stop") {
			st.count ++;
			st.change_stop();
			Debug.Log ("hh");
			}
	}
}
