using UnityEngine;

public class Controler_2ndScene : MonoBehaviour {

	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Space))
		{
			// The score is reset after the load call, so the new scene starts counting from 0.
			Application.LoadLevel("scene1");
			GeneralVars.npuntaje=0;
		}
		else{
			if(Input.GetKey(KeyCode.Escape))
				Application.Quit();
		}
	}
}
