/*
 * Drives the three scenes straight through Engine, without the console host, and checks animal
 * switching, jumps, crashes, scrolling, score and game over. Escena builds and loads a scene and
 * runs one frame. Frames holds a set of keys for a number of frames, and small lookups read
 * objects, Estado and sounds by name. All of this state lives in statics (Engine's lists, Input,
 * ControladorGeneral.animal, GeneralVars.npuntaje and the current directory), which is why the
 * assembly turns off parallel test runs and why each test begins by loading a scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Trabajos {
	static string[] animales = { "jirafa", "elefante", "mono" };

	static void Escena (string nombre) {
		Anfitrion.Registrar ();
		// Load leaves quit as it is, so a quit from an earlier test would otherwise carry over.
		Engine.quit = false;
		Engine.Load (nombre);
		// Awake and Start run on the first frame that sees a behaviour, so before this frame
		// nothing has been set up.
		Frames (1);
	}

	static void Frames (int n, params KeyCode[] teclas) {
		// A fresh set replaces whatever was held before: the keys read as pressed on the first of
		// the n frames and as held after that, and passing no keys releases everything.
		Input.keys = new HashSet<KeyCode> (teclas);
		for (int i = 0; i < n; i++)
			Engine.Frame ();
	}

	static GameObject Objeto (string nombre) {
		// First throws when no object has the name, which fails the test; clones carry "(Clone)"
		// in their names, so they never shadow the scene's own objects.
		return Engine.objects.First (o => o.name == nombre);
	}

	static int Estado (string animal) {
		return Objeto (animal).GetComponent<Animator> ().GetInteger ("Estado");
	}

	static bool Suena (string nombre) {
		return Objeto (nombre).GetComponent<AudioSource> ().isPlaying;
	}

	static float[] Nubes () {
		return new[] { "nube1", "nube2", "nube3" }.Select (n => Objeto (n).transform.position.x).ToArray ();
	}

	static int Cambio (params KeyCode[] teclas) {
		// 150 frames at the stub's 1/60 s make 2.5 s, past the 2.3 s under which a switch is
		// refused; the keys are then down for exactly one frame.
		Frames (150);
		Frames (1, teclas);
		return ControladorGeneral.animal;
	}

	// The animal switched to with the key jumps with Up, and comes back to Estado 0 once on the ground,
	// also when the frame after the press has no physics step.
	static void Salto (KeyCode tecla, string animal, string sonido) {
		Escena ("scene1");
		Cambio (tecla);
		Frames (3);
		Frames (1, KeyCode.UpArrow);
		Frames (1);
		Assert.Equal (-2, Objeto (animal).transform.position.y, 3);
		Assert.Equal (3, Estado (animal));
		Assert.True (Suena (sonido));
		// After 50 more frames, about 0.83 s, the animal must be above -1, and 40 frames later it
		// must be back on the ground's y of -2.
		Frames (50);
		Assert.True (Objeto (animal).transform.position.y > -1);
		Assert.Equal (3, Estado (animal));
		Frames (40);
		Assert.Equal (-2, Objeto (animal).transform.position.y, 3);
		Assert.Equal (0, Estado (animal));
		Assert.False (Suena (sonido));
	}

	// Puts a clone of the street's model with this tag on the animal in this Estado, and runs a frame.
	static string Choca (int animal, int estado, string tag) {
		Escena ("scene1");
		GameObject a = Objeto (animales[animal - 1]);
		// The jirafa is switched off before the chosen animal is switched on, so when the chosen
		// animal is the jirafa it still ends up active.
		Objeto ("jirafa").SetActive (false);
		a.SetActive (true);
		a.GetComponent<Animator> ().SetInteger ("Estado", estado);
		// The clone copies the model's tag and trigger collider and is placed on the animal, so
		// the next physics pass finds them touching and sends OnTriggerEnter2D to both.
		GameObject o = (GameObject)Object.Instantiate (Objeto ("calle").GetComponent<ControladorGeneral> ().Sprites.First (m => m.tag == tag));
		o.transform.position = a.transform.position;
		Frames (1);
		// A LoadLevel takes effect at the end of that same frame, so scene2 is already loaded
		// here; otherwise a clone that is still active means the animal passed it, and an inactive
		// one means it broke.
		return Application.loadedLevelName == "scene2" ? "fin" : o.activeSelf ? "pasa" : "rompe";
	}

	// Game over in a folder of its own, with its own data file holding the saved line.
	static string Fin (string guardado, int puntaje) {
		// Takes the first folder ending in _Data in the build output and recreates it in a new
		// temporary folder, which stays the current directory for later tests, so each game over
		// reads only the line written here.
		string datos = Path.GetFileName (Directory.GetDirectories (System.AppContext.BaseDirectory, "*_Data")[0]);
		Directory.SetCurrentDirectory (Directory.CreateTempSubdirectory ().FullName);
		Directory.CreateDirectory (datos);
		File.WriteAllText (datos + "/puntaje.txt", guardado + "\n");
		GeneralVars.npuntaje = puntaje;
		Escena ("scene2");
		// For a saved "5" and a score of 10 this gives "10;Mejor puntaje: 10;10": the file after
		// the run, then the best-score text, then the score text.
		return File.ReadAllText (datos + "/puntaje.txt").Trim () + ";" + Objeto ("mejorpuntaje").GetComponent<GUIText> ().text + ";" + Objeto ("texto").GetComponent<GUIText> ().text;
	}

	[Fact]
	public void Inicio_un_clic_sobre_el_objeto_carga_scene1 () {
		Escena ("scene0");
		// On the stub's 800x600 screen with size 5 and the camera at the origin, (600,300) maps to
		// world (3.33, 0) and (420,310) to (0.33, 0.17); only the second click loads scene1.
		Input.mousePosition = new Vector3 (600, 300);
		Frames (1, KeyCode.Mouse0);
		Frames (1);
		Assert.Equal ("scene0", Application.loadedLevelName);
		Input.mousePosition = new Vector3 (420, 310);
		Frames (1, KeyCode.Mouse0);
		Assert.Equal ("scene1", Application.loadedLevelName);
	}

	[Fact]
	public void Calle_genera_los_obstaculos_y_los_trae_hacia_el_animal () {
		Escena ("scene1");
		ControladorGeneral calle = Objeto ("calle").GetComponent<ControladorGeneral> ();
		// The street holds 45 to 54 clones, each parented to it at 60 + 15·i from it and at its
		// model's height; after 60 frames, one second, it has moved 7.5 to the left.
		Assert.InRange (calle.Arreglo.Count, 45, 54);
		for (int i = 0; i < calle.Arreglo.Count; i++) {
			GameObject o = calle.Arreglo[i], modelo = calle.Sprites.Single (m => m.name + "(Clone)" == o.name);
			Assert.Same (calle.transform, o.transform.parent);
			Assert.Equal (60 + 15 * i, o.transform.position.x - calle.transform.position.x, 3);
			Assert.Equal (modelo.transform.position.y, o.transform.position.y);
		}
		float x = calle.transform.position.x;
		Frames (60);
		Assert.Equal (x - 7.5f, calle.transform.position.x, 3);
	}

	[Fact]
	public void Cambio_de_animal_con_W_y_S () {
		Escena ("scene1");
		Frames (150);
		Objeto ("jirafa").GetComponent<Animator> ().SetInteger ("Estado", 1);
		// A crouched jirafa and a raised street show that a switch resets the old animal's Estado
		// to 0, moves the street back to y 0 and plays a2.
		Objeto ("calle").transform.position = new Vector3 (100, 3);
		Frames (1, KeyCode.W);
		Assert.Equal (2, ControladorGeneral.animal);
		Assert.False (Objeto ("jirafa").activeSelf);
		Assert.True (Objeto ("elefante").activeSelf);
		Assert.Equal (0, Estado ("jirafa"));
		Assert.True (Suena ("a2"));
		Assert.Equal (0, Objeto ("calle").transform.position.y);
		// Starting from 2, the keys step 2 → 3, then 3 → 1 (W wraps), then 1 → 3 (S wraps), then 3
		// → 2.
		Assert.Equal (new[] { 3, 1, 3, 2 }, new[] { Cambio (KeyCode.W), Cambio (KeyCode.W), Cambio (KeyCode.S), Cambio (KeyCode.S) });
	}

	[Fact]
	public void Cambio_rechazado_antes_de_2_3_segundos () {
		Escena ("scene1");
		// With Escena's frame this makes 101 frames, about 1.68 s, short of 2.3 s, so the animal
		// stays 1.
		Frames (100);
		Frames (1, KeyCode.W);
		Assert.Equal (1, ControladorGeneral.animal);
	}

	[Fact]
	public void Cambio_con_W_y_S_a_la_vez_es_uno_solo () {
		Escena ("scene1");
		Assert.Equal (2, Cambio (KeyCode.W, KeyCode.S));
		Assert.Equal (new[] { "elefante" }, Engine.objects.Where (o => o.activeSelf && o.GetComponent<Animator> () != null).Select (o => o.name));
	}

	[Fact]
	public void Jirafa_se_agacha_y_rompe_por_un_segundo_y_medio () {
		Escena ("scene1");
		Frames (1, KeyCode.DownArrow);
		Assert.Equal (1, Estado ("jirafa"));
		Assert.True (Suena ("Audio6"));
		// The crouch is still on after 1 + 85 frames (1.43 s) and is off by 96 frames (1.6 s),
		// which brackets the 1.5 s.
		Frames (85);
		Assert.Equal (1, Estado ("jirafa"));
		Frames (10);
		Assert.Equal (0, Estado ("jirafa"));
		Assert.False (Suena ("Audio6"));
		Frames (1, KeyCode.RightArrow);
		Assert.Equal (2, Estado ("jirafa"));
		Assert.True (Suena ("Audio5"));
	}

	[Fact]
	public void Jirafa_obstaculos () {
		// Estado reads as the other tests set it: 1 after DownArrow, 2 after RightArrow, 3 while
		// jumping and 0 at rest.
		Assert.Equal ("fin", Choca (1, 2, "Obstaculo"));
		Assert.Equal ("fin", Choca (1, 1, "ObstaculoBajo"));
		Assert.Equal ("rompe", Choca (1, 2, "ObstaculoDuro"));
		Assert.Equal ("rompe", Choca (1, 2, "ObstaculoBlando"));
		Assert.Equal ("fin", Choca (1, 0, "ObstaculoBlando"));
		Assert.Equal ("pasa", Choca (1, 1, "ObstaculoAlto"));
		Assert.Equal ("fin", Choca (1, 2, "ObstaculoAlto"));
	}

	[Fact]
	public void Elefante_salta_y_rompe () {
		Salto (KeyCode.W, "elefante", "Audio3");
		Frames (1, KeyCode.RightArrow);
		Assert.Equal (2, Estado ("elefante"));
		Assert.True (Suena ("Audio4"));
		Frames (95);
		Assert.Equal (0, Estado ("elefante"));
	}

	[Fact]
	public void Elefante_obstaculos () {
		Assert.Equal ("fin", Choca (2, 2, "Obstaculo"));
		Assert.Equal ("rompe", Choca (2, 2, "ObstaculoBlando"));
		Assert.Equal ("fin", Choca (2, 0, "ObstaculoBlando"));
		Assert.Equal ("fin", Choca (2, 2, "ObstaculoDuro"));
		Assert.Equal ("fin", Choca (2, 3, "ObstaculoBajo"));
		Assert.Equal ("fin", Choca (2, 3, "ObstaculoAlto"));
	}

	[Fact]
	public void Mono_salta_y_se_agacha () {
		Salto (KeyCode.S, "mono", "Audio1");
		Frames (1, KeyCode.DownArrow);
		Assert.Equal (1, Estado ("mono"));
		Assert.True (Suena ("Audio2"));
		Frames (95);
		Assert.Equal (0, Estado ("mono"));
	}

	[Fact]
	public void Mono_obstaculos () {
		Assert.Equal ("fin", Choca (3, 1, "Obstaculo"));
		Assert.Equal ("fin", Choca (3, 1, "ObstaculoDuro"));
		Assert.Equal ("fin", Choca (3, 1, "ObstaculoBlando"));
		Assert.Equal ("pasa", Choca (3, 1, "ObstaculoAlto"));
		Assert.Equal ("fin", Choca (3, 3, "ObstaculoAlto"));
		Assert.Equal ("pasa", Choca (3, 1, "ObstaculoBajo"));
		Assert.Equal ("fin", Choca (3, 0, "ObstaculoBajo"));
	}

	[Fact]
	public void Nubes_del_animal_a_la_izquierda_y_las_otras_a_la_derecha () {
		Escena ("scene1");
		for (int k = 1; k <= 3; k++) {
			// The static is set directly, without W or S, so only the clouds react: over 60 frames
			// the chosen animal's cloud drifts 2 to the left and the others drift 1 to the right.
			ControladorGeneral.animal = k;
			float[] x = Nubes ();
			Frames (60);
			for (int i = 0; i < 3; i++)
				Assert.Equal (x[i] + (i + 1 == k ? -2 : 1), Nubes ()[i], 3);
		}
	}

	[Fact]
	public void Fondo_va_a_la_izquierda () {
		Escena ("scene1");
		// These 59 frames plus Escena's one make 60, one second, which carries the background from
		// 0 to -7.5.
		Frames (59);
		Assert.Equal (-7.5f, Objeto ("fondo").transform.position.x, 3);
	}

	[Fact]
	public void Nubes_se_paran_en_56_y_el_fondo_vuelve_a_menos_30 () {
		Escena ("scene1");
		// Both start just short of their limits: within two frames the background has wrapped to
		// -30.125, and a second later the cloud has stopped between 56 and 56.02.
		Objeto ("nube2").transform.position = new Vector3 (55.9f, 4);
		Objeto ("fondo").transform.position = new Vector3 (-144.3f, 0);
		Frames (2);
		Assert.Equal (-30.125f, Objeto ("fondo").transform.position.x, 3);
		Frames (59);
		Assert.InRange (Objeto ("nube2").transform.position.x, 56f, 56.02f);
	}

	[Fact]
	public void Puntaje_crece_cada_frame_y_sigue_entre_escenas () {
		Escena ("scene1");
		// The score is static and carries over from earlier tests, so only the gain of 1 per frame
		// is checked.
		int n = GeneralVars.npuntaje;
		Frames (10);
		Assert.Equal (n + 10, GeneralVars.npuntaje);
		Assert.Equal (new[] { "Puntaje: " + (n + 10) }, GUI.labels);
		// Last picks the GeneralVars that this load created, since any that survived earlier loads
		// sit earlier in the list.
		GameObject vars = Engine.objects.Last (o => o.name == "GeneralVars");
		Engine.Load ("scene0");
		Assert.Contains (vars, Engine.objects);
	}

	[Fact]
	public void Fin_guarda_el_mejor_puntaje () {
		Assert.Equal ("10;Mejor puntaje: 10;10", Fin ("5", 10));
	}

	[Fact]
	public void Fin_sin_mejorar_o_con_texto_guardado () {
		Assert.Equal ("50;Mejor puntaje: 50;10", Fin ("50", 10));
		// A saved line that is not a number is kept and shown as the best score.
		Assert.Equal ("abc;Mejor puntaje: abc;10", Fin ("abc", 10));
	}

	[Fact]
	public void Espacio_vuelve_a_jugar_desde_cero () {
		Fin ("0", 7);
		Frames (1, KeyCode.Space);
		Assert.Equal ("scene1", Application.loadedLevelName);
		Assert.Equal (0, GeneralVars.npuntaje);
	}

	[Fact]
	public void Escape_sale_en_scene1_y_en_scene2 () {
		Escena ("scene1");
		Frames (1, KeyCode.Escape);
		Assert.True (Engine.quit);
		// Fin runs Escena, which clears quit, so the second Escape is checked on its own.
		Fin ("0", 0);
		Frames (1, KeyCode.Escape);
		Assert.True (Engine.quit);
	}
}
