using UnityEngine;

public class Mover : MonoBehaviour {
	public float speed;
	Vector3 MovingDirection = Vector3.up;	// The intial moving direction for the platform

	void FixedUpdate () {
		// Moves in local space, while the bounds below test world y, so a rotated object may not
		// turn at these limits.
		gameObject.transform.Translate(MovingDirection * Time.deltaTime*speed);
		
		// check if the platform is going out of contraints, Reverse the direction
		if (gameObject.transform.position.y > 3f)
			MovingDirection = Vector3.down;
		else if (gameObject.transform.position.y < .5f)
			MovingDirection = Vector3.up;
	}
}
