/*
 * While character 1 is active the cloud slides left at leftSpeed. Otherwise it drifts right at
 * rightSpeed and stops once x reaches 56.
 */
using UnityEngine;

public class ControladorNubes_1 : MonoBehaviour {

	public float leftSpeed = 2F;
	public float rightSpeed = 1F;
	
	void Start (){}
	
	void Update () {
		if(ControladorGeneral.animal == 1) {
			transform.position = new Vector2 (transform.position.x - leftSpeed * Time.deltaTime, transform.position.y);
		}
		else {
			if (transform.position.x < 56f) {
				transform.position = new Vector2 (transform.position.x + rightSpeed * Time.deltaTime, transform.position.y );
			}
		}
	}
}
