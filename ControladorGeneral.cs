/*
 * Runs the scrolling street. At start it builds a random row of street objects as children of this
 * transform. Each frame it then moves that transform left and lets the player swap among three
 * characters with w and s. The current character number is kept in the static animal field, which
 * the cloud controllers read every frame to choose which way their clouds drift.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControladorGeneral : MonoBehaviour {
	public static int animal;    // 1 = jirafa, 2 = elefante, 3 = mono
	public int salto;            // 0 = eventos en la calle, 1= no eventos en la calle

	public float time;

	public List <GameObject> Arreglo;  // elementos de la calle generados
	public GameObject [] Sprites;        // modelos de los elementos de la calle
	public GameObject p1,p2,p3;          // cargar los 3 personajes
	public AudioSource a1,a2,a3;         // cargar los audios de los personajes

	void Start () {
		Arreglo = new List <GameObject> ();
		GenSprites ();
		p1.SetActive (true);
		p2.SetActive (false);
		p3.SetActive (false);
		// Matches p1, the character shown above, so the clouds keyed to 1 are the ones that start
		// moving left.
		animal = 1;
	}
	
	void Update () {
		time = time + Time.deltaTime;
		// Moving this parent carries every generated child with it, scrolling the street left at
		// 7.5 units per second.
		transform.position = new Vector2 (transform.position.x - 7.5f*Time.deltaTime, transform.position.y);

		if (Input.GetKey(KeyCode.Escape))
			Application.Quit ();

		// A swap is allowed only once 2.3 seconds have passed since the last one. Pressing w steps
		// 1 to 2 to 3 to 1, and pressing s steps the other way round.
		if (time > 2.3) {
			switch (animal) {
			case 1:
				if (Input.GetKey ("w")) {
					// Each swap resets the height to 0, restarts the timer, plays the new
					// character's sound, hides the old character and shows the new one.
					transform.position = new Vector2(transform.position.x, 0);
					time = 0;
					animal = 2;
					a2.Play ();
					Me_cambiaron (p1);
					p2.SetActive (true);
				}
				else
				if (Input.GetKey ("s")) {
					transform.position = new Vector2(transform.position.x, 0);
					time = 0;
					animal = 3;
					a3.Play ();
					Me_cambiaron (p1);
					p3.SetActive (true);
				}
				break;
			case 2:
				if (Input.GetKey ("w")) {
					transform.position = new Vector2(transform.position.x, 0);
					time = 0;
					animal = 3;
					a3.Play ();
					Me_cambiaron (p2);
					p3.SetActive (true);
				}
				else
				if (Input.GetKey ("s")) {
					transform.position = new Vector2(transform.position.x, 0);
					time = 0;
					animal = 1;
					a1.Play ();
					Me_cambiaron (p2);
					p1.SetActive (true);
				}
				break;
			case 3:
				if (Input.GetKey ("w")) {
					transform.position = new Vector2(transform.position.x, 0);
					time = 0;
					animal = 1;
					a1.Play ();
					Me_cambiaron (p3);
					p1.SetActive (true);
				}
				else
				if (Input.GetKey ("s")) {
					transform.position = new Vector2(transform.position.x, 0);
					time = 0;
					animal = 2;
					a2.Play ();
					Me_cambiaron (p3);
					p2.SetActive (true);
				}
				break;
			}
		}
	}

	void GenSprites () {
		int x = 60;
		int i = 0;
		int cant_sec = 9;
		// Seeded from the clock, so each run builds a different street.
		Random.seed = (int)System.DateTime.Now.Ticks;
		for (var j = 0; j < cant_sec; j++) {
			// Random_v2 yields 0 to 10, so k picks one of three section kinds (0 to 2) and r gives
			// 5 or 6 items per section.
			var k = Random_v2 (Random.value) % 3;
			var r = (Random_v2 (Random.value) % 2)+5;
			if (k == 0) {
				for (var h = 0; h < r; h++) {
					// Gives indices 4 to 8.
					var a = Random_v2(Random.value) % 5+4;
					Arreglo.Add(Instantiate(Sprites[a]) as GameObject);
					Arreglo[i].transform.parent = gameObject.transform;
					// Items sit 15 units apart starting at x = 60, so the third item lands at 90;
					// each keeps its prefab's own height. The counter i tracks the index of the
					// item just added.
					Arreglo[i].transform.position = new Vector2(x, Sprites[a].transform.position.y);
					x = x + 15;
					i++;
				}
			}
			if (k == 1) {
				for (var h = 0; h < r; h++){
					// Gives indices 0 to 6.
					var a = Random_v2 (Random.value) % 7;
					Arreglo.Add(Instantiate (Sprites[a]) as GameObject);
					Arreglo[i].transform.parent = gameObject.transform;
					Arreglo[i].transform.position = new Vector2 (x, Sprites[a].transform.position.y);
					x = x + 15;
					i++;
				}
			}
			if (k == 2) {
				for (var h = 0; h < r; h++){
					// Gives 0 to 4, then 3 and 4 are remapped to 7 and 8, so the result is 0, 1,
					// 2, 7 or 8. Across the three kinds, Sprites needs at least nine entries.
					var a = Random_v2(Random.value) % 5;
					if (a == 3)
						a = 7;
					if (a == 4)
						a = 8;
					Arreglo.Add(Instantiate(Sprites[a]) as GameObject);
					Arreglo[i].transform.parent = gameObject.transform;
					Arreglo[i].transform.position = new Vector2(x, Sprites[a].transform.position.y);
					x = x + 15;
					i++;
				}
			}
		}
	}	

	/// <summary>
	/// Truncates a 0 to 1 value scaled by ten, so 0.47 gives 4 and 1.0 gives 10.
	/// </summary>
	int Random_v2 (float value) {
		return (int)(value * 10);
	}

	/// <summary>
	/// Resets the character's Estado animator parameter to 0 and hides it. The caller then
	/// activates the replacement character.
	/// </summary>
	void Me_cambiaron (GameObject pj) {
		Animator anim = pj.GetComponent<Animator> ();
		anim.SetInteger ("Estado", 0);
		pj.SetActive (false);
	}
}
