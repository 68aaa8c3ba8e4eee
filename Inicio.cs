/*
 * Loads scene1 when the left mouse button is pressed within 10.15 world units of this object's
 * position.
 */
using UnityEngine;

public class Inicio : MonoBehaviour {
	
	void Start (){}
	
	void Update () {
		Vector3 mPos = Input.mousePosition;
		mPos = Camera.main.ScreenToWorldPoint (mPos);
		var pj = new Vector3 (transform.position.x, transform.position.y);
		var dis = mPos - pj;
		if (Input.GetMouseButtonDown (0) && dis.magnitude < 10.15) {
			Application.LoadLevel ("scene1");
		}
	}
}
