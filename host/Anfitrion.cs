// Does the engine's part: builds the three scenes as the editor's scenes would hold them (placeholder objects, no art),
// runs the typed input frame by frame and prints what a player would see and hear.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Anfitrion {
	static string[] animales = { "jirafa", "elefante", "mono" };
	static string[] etiquetas = { "Obstaculo", "ObstaculoBajo", "ObstaculoAlto", "ObstaculoDuro", "ObstaculoBlando" };
	/// <summary>
	/// The x at which all three animals start; Ver counts an obstacle as still ahead while its x is
	/// above X - 1.5 = -7.5, because up to there a 1x1 obstacle still overlaps a 2-wide animal
	/// (half widths 0.5 + 1).
	/// </summary>
	const float X = -6;

	static void Main () {
		// Relative file paths then resolve against the program's own folder instead of the folder
		// it was started from.
		Directory.SetCurrentDirectory (AppContext.BaseDirectory);
		Registrar ();
		Engine.Load ("scene0");
		string linea;
		while (!Engine.quit && (linea = Console.ReadLine ()) != null) {
			// Each line reads as a frame count followed by keys and an optional @x,y; for example
			// "30 UpArrow @400,300" holds UpArrow with the mouse at (400,300) for 30 frames, and a
			// blank line is skipped.
			string[] partes = linea.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (partes.Length == 0)
				continue;
			// Keys are replaced on every line, so a key is held only for that line's frames and
			// reads as newly pressed on its first frame; the mouse position, set only by an @
			// token, carries over to later lines.
			Input.keys.Clear ();
			foreach (string p in partes.Skip (1)) {
				if (p.StartsWith ("@")) {
					string[] xy = p.Substring (1).Split (',');
					Input.mousePosition = new Vector3 (float.Parse (xy[0]), float.Parse (xy[1]));
				}
				else
					Input.keys.Add (Enum.Parse<KeyCode> (p));
			}
			// The count is parsed again on each pass, and a quit cuts the line's remaining frames
			// short; a first token that is not an integer throws and ends the program.
			for (int i = 0; i < int.Parse (partes[0]) && !Engine.quit; i++)
				Engine.Frame ();
			Console.WriteLine (Ver ());
		}
		Console.WriteLine (Engine.quit ? "The game quit." : "End of input.");
	}

	/// <summary>
	/// Builders keyed by the names that Engine.Load and Application.LoadLevel take; the tests call
	/// this too, so they build the same scenes.
	/// </summary>
	public static void Registrar () {
		Engine.scenes["scene0"] = Escena0;
		Engine.scenes["scene1"] = Escena1;
		Engine.scenes["scene2"] = Escena2;
	}

	static GameObject Objeto (string nombre, float x, float y, float z = 0) {
		GameObject o = new GameObject (nombre);
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static AudioSource Sonido (string nombre) {
		return new GameObject (nombre).AddComponent<AudioSource> ();
	}

	static void Escena0 () {
		// The MainCamera tag lets Camera.main find it, and size 5 sets how mouse positions map
		// onto the world.
		GameObject camara = Objeto ("Main Camera", 0, 0, -10);
		camara.tag = "MainCamera";
		camara.AddComponent<Camera> ().orthographicSize = 5;
		Objeto ("inicio", 0, 0).AddComponent<Inicio> ();
	}

	static void Escena1 () {
		new GameObject ("GeneralVars").AddComponent<GeneralVars> ();
		new GameObject ("Tiempo").AddComponent<Tiempo> ().skin = new GUISkin ();
		// A 2-high animal that lands on this ground settles at -4 + (2 + 2) / 2 = -2, the same y
		// it starts at.
		Objeto ("suelo", 0, -4).AddComponent<Collider2D> ().size = new Vector2 (400, 2);
		GameObject[] p = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			p[i] = Objeto (animales[i], X, -2);
			p[i].AddComponent<Animator> ();
			p[i].AddComponent<Rigidbody2D> ().mass = 2;
			p[i].AddComponent<Collider2D> ().size = new Vector2 (2, 2);
		}
		Controller_1 c1 = p[0].AddComponent<Controller_1> ();
		c1.Audio5 = Sonido ("Audio5");
		c1.Audio6 = Sonido ("Audio6");
		Controller_2 c2 = p[1].AddComponent<Controller_2> ();
		c2.Audio3 = Sonido ("Audio3");
		c2.Audio4 = Sonido ("Audio4");
		Controller_3 c3 = p[2].AddComponent<Controller_3> ();
		c3.Audio1 = Sonido ("Audio1");
		c3.Audio2 = Sonido ("Audio2");
		ControladorGeneral calle = Objeto ("calle", 0, 0).AddComponent<ControladorGeneral> ();
		calle.p1 = p[0];
		calle.p2 = p[1];
		calle.p3 = p[2];
		calle.a1 = Sonido ("a1");
		calle.a2 = Sonido ("a2");
		calle.a3 = Sonido ("a3");
		// The nine models cycle through the five tags by i % 5, so the first four tags get two
		// models each and ObstaculoBlando gets one; low ones sit at y -2.5, high ones at -1, and
		// the rest at -2.
		calle.Sprites = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			string tag = etiquetas[i % 5];
			GameObject m = Objeto ("obstaculo" + i, 0, tag == "ObstaculoBajo" ? -2.5f : tag == "ObstaculoAlto" ? -1f : -2);
			m.tag = tag;
			// Being a trigger, it reports OnTriggerEnter2D to whatever touches it instead of being
			// landed on.
			m.AddComponent<Collider2D> ().isTrigger = true;
			// Once out of the engine's list, a model never runs, moves, collides or appears in
			// Ver, and serves only as a template for clones.
			Engine.objects.Remove (m);
			calle.Sprites[i] = m;
		}
		// The clouds start 10 apart, at x 0, 10 and 20.
		Objeto ("nube1", 0, 4).AddComponent<ControladorNubes_1> ();
		Objeto ("nube2", 10, 4).AddComponent<ControladorNubes_2> ();
		Objeto ("nube3", 20, 4).AddComponent<ControladorNubes_3> ();
		Objeto ("fondo", 0, 0).AddComponent<parallax> ();
	}

	static void Escena2 () {
		TIMINg t = new GameObject ("gameover").AddComponent<TIMINg> ();
		t.gameObject.AddComponent<Controler_2ndScene> ();
		t.texto = new GameObject ("texto").AddComponent<GUIText> ();
		t.mejorpuntaje = new GameObject ("mejorpuntaje").AddComponent<GUIText> ();
	}

	static string Ver () {
		// Only active objects count, so switched-off animals and deactivated obstacles drop out of
		// the report.
		GameObject[] activos = Engine.objects.Where (o => o.activeSelf).ToArray ();
		string v = Application.loadedLevelName;
		foreach (GameObject a in activos.Where (o => animales.Contains (o.name)))
			v += string.Format ("\n{0} Estado {1} at {2:0.##}, {3:0.##}", a.name, a.GetComponent<Animator> ().GetInteger ("Estado"), a.transform.position.x, a.transform.position.y);
		// Obstacles are recognised by tag, and after sorting by x the first one is the nearest
		// that has not yet been left behind.
		GameObject[] delante = activos.Where (o => etiquetas.Contains (o.tag) && o.transform.position.x > X - 1.5f).OrderBy (o => o.transform.position.x).ToArray ();
		if (delante.Length > 0)
			v += string.Format ("\nnext obstacle {0} at x {1:0.##}, {2} left", delante[0].tag, delante[0].transform.position.x, delante.Length);
		string nubes = string.Join (" ", activos.Where (o => o.name.StartsWith ("nube")).Select (o => o.transform.position.x.ToString ("0.##")));
		GameObject fondo = activos.FirstOrDefault (o => o.name == "fondo");
		if (fondo != null)
			v += string.Format ("\nclouds x {0}; background x {1:0.##}", nubes, fondo.transform.position.x);
		// The labels are the ones drawn by the last frame's OnGUI, followed by the text of each
		// active GUIText.
		string textos = string.Join (" | ", GUI.labels.Concat (activos.Select (o => o.GetComponent<GUIText> ()).Where (t => t != null).Select (t => t.text)));
		// Each sound sits on its own object named after its field, so the object's name says which
		// sound is playing.
		string sonidos = string.Join (" ", activos.Select (o => o.GetComponent<AudioSource> ()).Where (s => s != null && s.isPlaying).Select (s => s.gameObject.name));
		return v + "\ntexts: " + textos + "\nsounds: " + sonidos + "\n";
	}
}
