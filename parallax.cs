using System;

[Serializable]
public class parallax : UnityEngine.MonoBehaviour
{
	public virtual void Update()
	{
		// Wrap check runs before the move, so x can sit just below -144.36 for one frame.
		if (!(this.transform.position.x >= -144.36f))
		{
			this.transform.position = new UnityEngine.Vector3(-30, this.transform.position.y);
		}
		// Rebuilding from Vector2 zeroes z each frame.
		this.transform.position = (UnityEngine.Vector3)new UnityEngine.Vector2(this.transform.position.x - 7.5f * UnityEngine.Time.deltaTime, this.transform.position.y);
	}

	public virtual void Main()
	{
	}
}
