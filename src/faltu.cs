using UnityEngine;

public class faltu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Start does nothing but load auto scene.
		Application.LoadLevel ("auto scene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
