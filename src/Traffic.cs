/*
 * Spawns traffic at start and again each time more than 20 seconds of frame time add up. Each
 * round puts a random vehicle at five randomly picked spawn points, which may repeat, and each
 * spawned vehicle is destroyed after 100 seconds.
 */
using UnityEngine;

public class TRAFFIC : MonoBehaviour {

    public GameObject[] vehicles, objects;
    int p1, p2, p3, p4, p5;
    float time;

    void Start () {

        generate_traffic();
	}

    void Update()
    {
        time += Time.deltaTime;
        if (time > 20)
        {
            generate_traffic();
            time = 0;
        }
    }

    public void generate_traffic()
    {

        p1 = (int)Random.Range(0f, 9f);
        p2 = (int)Random.Range(0f, 9f);
        p3 = (int)Random.Range(0f, 9f);
        p4 = (int)Random.Range(0f, 9f);
        p5 = (int)Random.Range(0f, 9f);
        create_vehicle(p1);
       create_vehicle(p2);
       create_vehicle(p3);
       create_vehicle(p4);
       create_vehicle(p5);

    }
    public void create_vehicle(int p)
    {
        GameObject obj;
        // The float is truncated, so 2.8 picks vehicles[2]. The expected range is 0 to 3.
        int r = (int)Random.Range(0f, 4f);
        obj = Instantiate(vehicles[r], objects[p].transform.position, objects[p].transform.rotation) as GameObject;
        Destroy(obj, 100);
    }
}
