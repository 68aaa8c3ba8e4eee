/*
 * While character 2 is active the cloud slides left at leftSpeed. Otherwise it drifts right at
 * rightSpeed, halting at x = 56.
 */
using UnityEngine;

public class ControladorNubes_2 : MonoBehaviour {
	
	public float leftSpeed = 2F;
	public float rightSpeed = 1F;
	
	void Start(){}
	
	void Update () {
		if(ControladorGeneral.animal == 2) {
			transform.position = new Vector2 (transform.position.x - leftSpeed * Time.deltaTime, transform.position.y);
		}
		else {
			if (transform.position.x < 56f) {
				transform.position = new Vector2 (transform.position.x + rightSpeed * Time.deltaTime, transform.position.y );
			}
		}
	}
}
