/*
 * Each frame scrolls the object left at 7.5 units per second, resetting it to x = -30 after it
 * passes x = -144.36.
 */
using System;
using UnityEngine;

[Serializable]
public class parallax : MonoBehaviour
{
	public virtual void Update()
	{
		if (transform.position.x < -144.36f)
		{
			transform.position = new Vector3(-30, transform.position.y);
		}
		// Assigning a Vector2 sets z to 0.
		transform.position = new Vector2(transform.position.x - 7.5f * Time.deltaTime, transform.position.y);
	}

	public virtual void Main()
	{
	}
}
