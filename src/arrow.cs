using UnityEngine;

public class arrow : MonoBehaviour {
public GameObject f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Re-found each frame, following whichever object now holds the stop tag;
	// none is left once the game is cleared.
	f = GameObject.FindGameObjectWithTag ("stop");
		if (f != null)
			transform.LookAt(f.transform);
	}
}
