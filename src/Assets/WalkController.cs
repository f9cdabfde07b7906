/*
 * While switched on by Activate and until Deactivate, moves its object every frame: axes 0 walks
 * on the ground plane with W/S and D/A relative to the current yaw and turns with horizontal mouse
 * motion, and axes 1 only tilts with vertical mouse motion.
 */
using UnityEngine;

public class WalkController : MonoBehaviour {

	public int axes = 0; // 0 - walk and turn, 1 - tilt
	public float speed = 5.0f;
	public float sensitivity = 5.0f;
	private int state = 0; // 0 - off, 1 - on

	void Activate () {
		state = 1;
	}

	void Deactivate () {
		state = 0;
	}

	// Update is called once per frame
	void Update () {
		if (state == 0) {
			return;
		}
		if (axes == 1) {
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x - Input.GetAxis ("Mouse Y") * sensitivity, transform.eulerAngles.y, transform.eulerAngles.z);
		} else {
			float angle = transform.eulerAngles.y * Mathf.Deg2Rad;
			float forward = Input.GetAxis ("Vertical") * speed * Time.deltaTime;
			float right = Input.GetAxis ("Horizontal") * speed * Time.deltaTime;
			// At yaw 0, W moves along +z and D along +x; at speed 5 and a Time.deltaTime of 0.02,
			// each frame covers 0.1.
			transform.position = new Vector3 (transform.position.x + Mathf.Sin (angle) * forward + Mathf.Cos (angle) * right, transform.position.y, transform.position.z + Mathf.Cos (angle) * forward - Mathf.Sin (angle) * right);
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + Input.GetAxis ("Mouse X") * sensitivity, transform.eulerAngles.z);
		}
	}
}
