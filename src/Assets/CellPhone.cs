/*
 * Moves this object from its starting pose onto a target object after the on-screen button is
 * pressed, then shows two timed messages. ButtonPressed hides the button, records the start time
 * and the camera rotation, and puts the player into watch mode. Update then interpolates over
 * timeDuration, snaps to the target and triggers music once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellPhone : MonoBehaviour {

	public Button button;
	public Image buttonImage;
	public Text buttonImageText;
	private Vector3 targetPosition;
	private Vector3 targetRotation;
	private Vector3 originPosition;
	private Vector3 originRotation;
	private Vector3 cameraOriginRotation;
	private float timeDuration = 4.0f;
	private float timeStart;
	private int state = 0; // 0 - end, 1 - go
	public GameObject targerForPhone;
	public GameObject objPlayer;
	public GameObject objCamera;
	public Text phoneText;
	public GameObject objHelloAgain;
	private bool helloState = true;
	public Light phoneScreen;

	/// <summary>
	/// The pose is captured once at load, so Update always interpolates from where the object stood
	/// then.
	/// </summary>
	void Awake(){
		originPosition = transform.position;
		originRotation = transform.eulerAngles;
	}

	public void ButtonPressed () {
		button.enabled = false;
		buttonImage.enabled = false;
		buttonImageText.enabled = false;
		state = 1;
		timeStart = Time.time;
		objPlayer.SendMessage ("WatchMode");
		cameraOriginRotation = objCamera.transform.eulerAngles;
		audio.Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		// The target is re-read every frame, so the phone follows it even if it moves during the
		// animation.
		targetPosition = new Vector3 (targerForPhone.transform.position.x, targerForPhone.transform.position.y, targerForPhone.transform.position.z);
		// Adding 360 to x gives the same orientation but changes which angles the Euler lerp
		// passes through; z is fixed at 90.
		targetRotation = new Vector3 (targerForPhone.transform.eulerAngles.x + 360f, targerForPhone.transform.eulerAngles.y + 90f, 90f);
		if (state == 1) {
			if (Time.time - timeStart < timeDuration) {
				transform.position = Vector3.Lerp (originPosition, targetPosition, (Time.time - timeStart) / timeDuration);
				transform.eulerAngles = Vector3.Lerp (originRotation, targetRotation, (Time.time - timeStart) / timeDuration);
				objCamera.transform.eulerAngles = Vector3.Lerp (cameraOriginRotation, new Vector3(0f, cameraOriginRotation.y, cameraOriginRotation.z), (Time.time - timeStart) / timeDuration);
			} else {
				transform.position = targetPosition;
				transform.eulerAngles = targetRotation;
				// helloState lets MusicEnable go out just once, on the first frame after the
				// animation ends.
				if (helloState){
					helloState = false;
				objHelloAgain.SendMessage("MusicEnable");
				}
			}
			// With timeDuration 4, the first message shows from 6 to 9 seconds after the press,
			// and the second after 9.
			if (Time.time - timeStart > timeDuration + 2f && Time.time - timeStart < timeDuration + 5f) {
				phoneText.text = "Good news\nWe can be together\nforever";
			}
			if (Time.time - timeStart > timeDuration + 5f) {
				phoneText.text = "one game\none screen\none life\nand game is over";
			}
		}
		if (buttonImage.enabled) {
			// 0.5 + sin(10t)/2 sweeps from 0 to 1 about every 0.63 s, pulsing the color between
			// blue and white and the light between 0 and 2.
			buttonImage.color = Color.Lerp (Color.blue, Color.white, 0.5f + Mathf.Sin(Time.time*10)/2);
			phoneScreen.intensity = Mathf.Lerp (0.0f, 2f, 0.5f + Mathf.Sin(Time.time*10)/2);
		}
	}
}
