/*
 * Holds the shared static score and keeps this object across scene loads.
 */
using UnityEngine;

public class GeneralVars : MonoBehaviour {

	public static int npuntaje;
		
	void Start () {
		DontDestroyOnLoad (this);
	}

	void Awake () {
		DontDestroyOnLoad (this);
	}
	
	void Update () {
	}
}
