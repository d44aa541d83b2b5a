/*
 * Walks the player by the Horizontal and Vertical axes and turns it by Mouse X. Disabled, it stands
 * still.
 */
using UnityEngine;

public class PlayerMover : MonoBehaviour {
	public float speed = 4;
	public float turnSpeed = 90;
	
	// Update is called once per frame
	void Update() {
		transform.Rotate(Vector3.up, Input.GetAxis("Mouse X") * turnSpeed * Time.deltaTime);
		transform.position += GetVelocity() * Time.deltaTime;
	}
	
	public Vector3 GetVelocity() {
		if (!enabled)
			return Vector3.zero;
		return transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed;
	}
}
