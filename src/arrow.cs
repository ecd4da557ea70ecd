using UnityEngine;

public class arrow : MonoBehaviour {
public GameObject f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Re-found each frame, following whichever object now holds the stop tag.
	f = GameObject.FindGameObjectWithTag ("stop");
		transform.LookAt(f.transform);
	}
}
