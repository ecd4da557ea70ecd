using UnityEngine;

public class move : MonoBehaviour {

    int speed = 3;

	void Start () {
	
	}
	
	void Update () {
            // Moves speed units per second along local forward, independent of frame rate.
            transform.Translate(0, 0, speed * Time.deltaTime);
    }
    /// <summary>
    /// Traffic removes itself on hitting a building or another vehicle.
    /// </summary>
    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "building" || col.gameObject.tag == "traffic")
        {
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "player")
        {
            speed = 0;
        }
    }
}
