/*
 * Slides this object along its local x axis between car markers, keeping the menu's cur_car in
 * step; a button call picks a direction and hides both buttons until a marker trigger stops the
 * slide.
 */
using UnityEngine;

public class change_car : MonoBehaviour {
public menu m;
public GameObject right;
public GameObject left;
private int speed = 10;
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(-11.5f, 4.58f, 4.31f);
		
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (m.cur_car);
		transform.Translate(speed * Time.deltaTime, 0,0);
	}
	public void change_right(){
		if(m.cur_car>1){
			m.cur_car--;
			speed = 10;
			right.SetActive(false);
			left.SetActive(false);
		}
	}
	public void change_left(){
		if(m.cur_car<4){
			speed = -10;
			m.cur_car++;
			left.SetActive(false);
			right.SetActive(false);
		}
	}
	/// <summary>
	/// Any trigger stops the slide; only tags 1 to 4 change cur_car.
	/// </summary>
	public void OnTriggerEnter(Collider col){
		speed = 0;
		right.SetActive(true);
		left.SetActive(true);
		if (col.gameObject.tag == "1") {
			m.cur_car = 1;		
		} else if (col.gameObject.tag == "2") {
			m.cur_car = 2;	
		} else if (col.gameObject.tag == "3") {
			m.cur_car = 3;	
		} else if (col.gameObject.tag == "4") {
			m.cur_car = 4;	
		}
	}
}
