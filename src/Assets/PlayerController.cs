/*
 * Switches the player between walking and watching by sending Activate or Deactivate to itself and
 * to the camera, and sets its audio volume from its distance to the monitor object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public GameObject objCamera;
	private Camera camCamera;
	public Image pointer;
	public GameObject objMonitor;

	void Awake(){
		pointer.enabled = false;
	}

	public void WalkMode () {
		gameObject.SendMessage ("Activate");
		objCamera.SendMessage ("Activate");
		Screen.lockCursor = true;
		pointer.enabled = true;
		camCamera = objCamera.GetComponent<Camera> ();
		camCamera.fieldOfView = 60.0f;
	}

	public void WatchMode () {
		gameObject.SendMessage ("Deactivate");
		objCamera.SendMessage ("Deactivate");
		pointer.enabled = false;
		Screen.lockCursor = false;
	}

	// Update is called once per frame
	void Update () {
		// Silent under 20 units, ramping to 0.2 between 20 and 50 (35 units gives 0.1), and 0.2
		// beyond 100; between 50 and 100 the last volume is kept.
		if (Vector3.Distance (transform.position, objMonitor.transform.position) < 20f) {
			audio.volume = 0.0f;
		}
		if (Vector3.Distance (transform.position, objMonitor.transform.position) > 20f && Vector3.Distance (transform.position, objMonitor.transform.position) < 50f) {
			audio.volume = Mathf.Lerp(0.0f, 0.2f, (Vector3.Distance (transform.position, objMonitor.transform.position) -20f) / 30f);
		}
		if (Vector3.Distance (transform.position, objMonitor.transform.position) > 100f) {
			audio.volume = 0.2f;
		}
	}
}
