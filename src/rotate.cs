/*
 * Spins its object about the local Y axis at x degrees per second.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
    public float x = 20;

	void Start () {
	
	}
	
	void Update () {
            gameObject.transform.Rotate(0, x * Time.deltaTime, 0);      
	}
}
