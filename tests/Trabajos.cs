using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Trabajos {
	static void Escena (string nombre) {
		Anfitrion.Registrar ();
		Engine.quit = false;
		Engine.Load (nombre);
		Frames (1);
	}

	static void Frames (int n, params KeyCode[] teclas) {
		Input.keys = new System.Collections.Generic.HashSet<KeyCode> (teclas);
		for (int i = 0; i < n; i++)
			Engine.Frame ();
	}

	static GameObject Objeto (string nombre) {
		return Engine.objects.First (o => o.name == nombre);
	}

	[Fact]
	public void Inicio_un_clic_sobre_el_objeto_carga_scene1 () {
		Escena ("scene0");
		Input.mousePosition = new Vector3 (600, 300);
		Frames (1, KeyCode.Mouse0);
		Frames (1);
		Assert.Equal ("scene0", Application.loadedLevelName);
		Input.mousePosition = new Vector3 (420, 310);
		Frames (1, KeyCode.Mouse0);
		Assert.Equal ("scene1", Application.loadedLevelName);
	}

	[Fact]
	public void Cambio_con_W_y_S_a_la_vez_es_uno_solo () {
		Escena ("scene1");
		Frames (150);
		Frames (1, KeyCode.W, KeyCode.S);
		Assert.Equal (2, ControladorGeneral.animal);
		Assert.Equal (new[] { "elefante" }, Engine.objects.Where (o => o.activeSelf && o.GetComponent<Animator> () != null).Select (o => o.name));
	}
}
