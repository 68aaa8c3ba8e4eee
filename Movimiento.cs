/*
 * An empty behaviour: its Awake and Update methods do nothing.
 */
using UnityEngine;

public class Movimiento : MonoBehaviour {

	void Awake () { }
	
	void Update () { }
}
