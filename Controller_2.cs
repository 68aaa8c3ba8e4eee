/*
 * Drives a second character through the Animator integer "Estado" while ControladorGeneral.animal
 * is 2. Up arrow applies an upward force and sets Estado 3, which ends when physics shows a
 * landing. Right arrow sets Estado 2, which ends after 1.5 seconds. OnTriggerEnter2D checks Estado
 * to decide which tagged obstacles load scene2.
 */
using UnityEngine;

public class Controller_2 : MonoBehaviour 
{
	private Animator anim;
	public int estado;
	public float tiempo_de_accion;
	public bool despego;
	public GameObject Obstaculos;

	public AudioSource Audio3;
	public AudioSource Audio4;
	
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
		// No branch tests Estado 3, so touching any of these tags while jumping still loads
		// scene2.
		if(other.gameObject.tag == "Obstaculo")
		{
			Application.LoadLevel("scene2");
		}
		else
		if(other.gameObject.tag == "ObstaculoBlando")
		{
			// A soft obstacle is the only one Estado 2 survives; a hard one below always ends the
			// run.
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
		if(other.gameObject.tag == "ObstaculoDuro")
		{
			Application.LoadLevel("scene2");
		}
		else
		if(other.gameObject.tag == "ObstaculoBajo" ||other.gameObject.tag =="ObstaculoAlto" )
		{
			Application.LoadLevel("scene2");
		}
	}
	void Update () 
	{
		estado = anim.GetInteger("Estado");
		
		if(ControladorGeneral.animal == 2)
		{
			if(estado == 0)
			{
				if (Input.GetKeyDown(KeyCode.UpArrow)) 
				{
					rigidbody2D.AddForce(new Vector2 (0, jumpForce));
					anim.SetInteger("Estado", 3);
					// The force only shows in velocity after the next physics step, so this flag
					// keeps the jump from ending on an early zero reading.
					despego = false;
					Audio3.Play();
				}

				if (Input.GetKeyDown(KeyCode.RightArrow)) 
				{
					anim.SetInteger("Estado", 2);
					tiempo_de_accion = 0f;
					Audio4.Play();

				}
			}
			else
			{
				if(estado == 3)
				{
					// A jump has no timer. It ends only once it has left the ground and vertical velocity reads exactly zero again.
					if(rigidbody2D.velocity.y != 0)
						despego = true;
					if(despego && rigidbody2D.velocity.y == 0)
					{
						anim.SetInteger("Estado", 0);
						Audio3.Stop();
						Audio4.Stop();
					}
				}
				if(estado == 2)
				{
					// The timer runs only for Estado 2; a jump neither advances nor resets it.
					tiempo_de_accion += Time.deltaTime;
					if(tiempo_de_accion > 1.5)
					{
						anim.SetInteger("Estado", 0);
						tiempo_de_accion = 0f;
						Audio3.Stop();
						Audio4.Stop();
					}
				}
			}
		}
	}
}
