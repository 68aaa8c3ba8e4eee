/*
 * Drives one character through the Animator integer "Estado" while ControladorGeneral.animal is 1.
 * Down or Right arrow starts an action, and Update returns Estado to 0 after 1.5 seconds.
 * OnTriggerEnter2D reads the same parameter to decide whether a tagged obstacle loads scene2.
 */
using UnityEngine;

public class Controller_1 : MonoBehaviour 
{
	private Animator anim;
	public int estado;
	public float tiempo_de_accion;
	public GameObject Obstaculos;
	public AudioSource Audio5;
	public AudioSource Audio6;

	public float jumpForce = 700f;
	
	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	void FixedUpdate()
	{
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Obstaculo")
		{
			Application.LoadLevel("scene2");
		}
		else
		if(other.gameObject.tag == "ObstaculoDuro" || other.gameObject.tag == "ObstaculoBlando")
		{
			// In Estado 2 a hard or soft obstacle is deactivated instead of ending the run, so its
			// trigger stops firing.
			if(anim.GetInteger("Estado") != 2)
			{
				Application.LoadLevel("scene2");
			}
			else
			{
				other.gameObject.SetActive(false);
				
			}
		}
		else
		if(other.gameObject.tag == "ObstaculoAlto")
		{
			// Estado 1 lets a high obstacle pass but leaves it active.
			if(anim.GetInteger("Estado") != 1)
			{
				Application.LoadLevel("scene2");
			}
		}
		else
		if(other.gameObject.tag == "ObstaculoBajo")
		{
			Application.LoadLevel("scene2");
		}
	}
		
	void Update() 
	{
		estado = anim.GetInteger("Estado");
		
		if(ControladorGeneral.animal == 1)
		{
			// Keys are read only in Estado 0, so presses during an action are ignored; if both go
			// down in one frame, Right wins because its SetInteger runs last.
			if(estado == 0)
			{
				if (Input.GetKeyDown(KeyCode.DownArrow)) 
				{
					anim.SetInteger("Estado", 1);
					tiempo_de_accion = 0f;
					Audio6.Play();
				}
				if (Input.GetKeyDown(KeyCode.RightArrow)) 
				{
					anim.SetInteger("Estado", 2);
					tiempo_de_accion = 0f;
					Audio5.Play();
				}
			}
			else
			{
				tiempo_de_accion += Time.deltaTime;
				// At a steady 0.02 s per frame, this passes 1.5 after just over 75 frames.
				if(tiempo_de_accion > 1.5)
				{
					anim.SetInteger("Estado", 0);
					tiempo_de_accion = 0f;
					Audio5.Stop();
					Audio6.Stop();
				}
			}
		}
	}
}
