/*
 * Adds one to the score every frame, so it grows with frame rate. OnGUI draws it at the top left.
 */
using UnityEngine;

public class Tiempo : MonoBehaviour {
	
	public GUIText TEXT;
	public GUISkin skin;
	
	void Start () { }
	
	void Awake () { }
		
	void Update () {
		GeneralVars.npuntaje++;
	}
	
	void OnGUI () {
		GUI.skin = skin;
		GUI.Label (new Rect (0, 0, 400, 100), "Puntaje: " + GeneralVars.npuntaje);
	}
}
