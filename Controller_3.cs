/*
 * Drives a third character through the Animator integer "Estado" while ControladorGeneral.animal
 * is 3. Up arrow applies an upward force and sets Estado 3, which ends on a physics landing. Down
 * arrow sets Estado 1, which ends after 1.5 seconds. OnTriggerEnter2D consults Estado only for
 * high and low obstacles.
 */
using UnityEngine;

public class Controller_3 : MonoBehaviour 
{
	private Animator anim;
	public int estado;
	public float tiempo_de_accion;
	public bool despego;
	public GameObject Obstaculos;

	public AudioSource Audio1;
	public AudioSource Audio2;

	public float jumpForce = 700f;

	void Start () 
	{
		anim = GetComponent<Animator>();
	}

	void FixedUpdate () 
	{

	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// These three tags load scene2 whatever Estado is, including mid-jump.
		if(other.gameObject.tag == "Obstaculo" || other.gameObject.tag == "ObstaculoDuro" || other.gameObject.tag == "ObstaculoBlando")
		{
			Application.LoadLevel("scene2");
		}
		else
		if(other.gameObject.tag == "ObstaculoAlto" || other.gameObject.tag == "ObstaculoBajo")
		{
			// In Estado 1 high and low obstacles pass and stay active.
			if(anim.GetInteger("Estado") != 1)
			{
				Application.LoadLevel("scene2");
			}
		}
	}
	void Update () 
	{
		estado = anim.GetInteger("Estado");
		
		if(ControladorGeneral.animal == 3)
		{
			if(estado == 0)
			{
				if (Input.GetKeyDown(KeyCode.UpArrow)) 
				{
					rigidbody2D.AddForce(new Vector2 (0, jumpForce));
					anim.SetInteger("Estado", 3);
					// Cleared here so a zero velocity read before the force takes effect cannot
					// end the jump at once.
					despego = false;
					Audio1.Play();
				}
				
				if (Input.GetKeyDown(KeyCode.DownArrow)) 
				{
					anim.SetInteger("Estado", 1);
					tiempo_de_accion = 0f;
					Audio2.Play();
				}
			}
			else
			{
				if(estado == 3)
				{
					// The jump returns to Estado 0 only once it has left the ground and vertical velocity reads exactly zero again.
					if(rigidbody2D.velocity.y != 0)
						despego = true;
					if(despego && rigidbody2D.velocity.y == 0)
					{
						anim.SetInteger("Estado", 0);
						Audio1.Stop();
						Audio2.Stop();
					}
				}
				if(estado == 1)
				{
					// Only Estado 1 is timed, and it resets to 0 before the next action.
					tiempo_de_accion += Time.deltaTime;
					if(tiempo_de_accion > 1.5)
					{
						anim.SetInteger("Estado", 0);
						tiempo_de_accion = 0f;
						Audio1.Stop();
						Audio2.Stop();
					}
				}
			}
		}
	}
}
