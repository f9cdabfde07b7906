// The host: it does the part of Unity's scene and player. It builds the game's objects and wires their fields,
// runs frames through the UnityEngine stand-in, takes typed commands and prints what a player would see and hear.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	public GameObject player, phone, target, cam;
	public GameController game;
	public CellPhone cellPhone;
	public AudioSource voice, music, helloAgain, outdoor, ring;
	public Image pointer;

	/// <summary>
	/// Reads commands until standard input ends, printing the state after each accepted line and
	/// the command list after each line Do rejects.
	/// </summary>
	public static void Main () {
		var scene = new Scene ();
		scene.Print ();
		for (string line; (line = Console.ReadLine ()) != null; ) {
			if (scene.Do (line)) {
				scene.Print ();
			} else {
				Console.WriteLine ("Commands: click | upgrade 1-3 | phone | key K | hold K SECONDS | mouse DX DY | wait SECONDS");
			}
		}
	}

	public Scene () {
		Engine.Clear ();
		voice = Add<AudioSource> ("monitor", 0f, 1f, 1f);
		var computer = voice.gameObject.AddComponent<ComputerVoice> ();
		// Each public instance field declared on ComputerVoice gets its own clip named after the
		// field, so Print and the tests can tell which clip voice.clip holds by its name.
		foreach (var field in typeof (ComputerVoice).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			field.SetValue (computer, new AudioClip { name = field.Name });
		}
		music = Add<AudioSource> ("music", -1f, 1f, 1f);
		music.gameObject.AddComponent<MusicController> ();
		helloAgain = Add<AudioSource> ("hello again", 1f, 1f, 1f);
		helloAgain.gameObject.AddComponent<MusicController> ();
		music.volume = helloAgain.volume = 0f;

		outdoor = Add<AudioSource> ("player", 0f, 1f, 0f);
		outdoor.Play ();
		player = outdoor.gameObject;
		var camera = Add<Camera> ("camera", 0f, 1.6f, 0f);
		camera.fieldOfView = 45f;
		camera.transform.eulerAngles = new Vector3 (20f, 0f, 0f);
		cam = camera.gameObject;
		player.AddComponent<WalkController> ();
		// The player's controller keeps axes 0 (walk and turn) while the camera's only tilts; both
		// start switched off.
		cam.AddComponent<WalkController> ().axes = 1;
		var playerController = player.AddComponent<PlayerController> ();
		playerController.objCamera = cam;
		// The chained assignment keeps the same Image in the scene's pointer field, which Print
		// reads.
		playerController.pointer = pointer = Add<Image> ("pointer", 0f, 0f, 0f);
		playerController.objMonitor = voice.gameObject;

		game = Add<GameController> ("screen", 0f, 1f, 0.8f);
		game.theButton = Add<Button> ("button", 0f, -150f, 0f);
		game.progressBar = Add<Slider> ("green line", 0f, 100f, 0f);
		game.filler1 = Add<Slider> ("red line", 0f, 60f, 0f);
		game.currentRule = Add<Text> ("rules", 0f, 200f, 0f);
		game.currentRule.text = "Rules:\n1. Press the button";
		game.upgradeSelect1Text = Add<Text> ("reward 1", 0f, 0f, 0f);
		game.upgradeSelect2Text = Add<Text> ("reward 2", 0f, 0f, 0f);
		game.upgradeSelect3Text = Add<Text> ("reward 3", 0f, 0f, 0f);
		game.Upgrades = Add<Image> ("rewards", 0f, -100f, 0f);
		// Copies the panel's starting local position, (0, -100, 0), taken before any script can
		// move it.
		game.UpgradesPosition = game.Upgrades.transform.localPosition;
		game.progressBarNumbers = Add<Text> ("green numbers", 0f, 100f, 0f);
		game.filler1Numbers = Add<Text> ("red numbers", 0f, 60f, 0f);
		game.BackgroundImage = Add<Image> ("background", 0f, 0f, 0f);
		game.newBackground = new Sprite { name = "new background" };
		game.MusicController = music.gameObject;
		game.ObjPlayer = player;
		game.levelText = Add<Text> ("level", 0f, 180f, 0f);
		game.welcomeScreen = Add<Image> ("welcome screen", 0f, 0f, 0f);
		game.welcomeScreen.sprite = new Sprite { name = "welcome" };
		game.comebackScreen = new Sprite { name = "comeback" };
		game.monitor = voice.gameObject;

		ring = Add<AudioSource> ("phone", 2f, 0.8f, 3f);
		ring.Play ();
		phone = ring.gameObject;
		target = new GameObject ("target for phone");
		target.transform.position = new Vector3 (0f, 1.5f, 0.4f);
		cellPhone = phone.AddComponent<CellPhone> ();
		cellPhone.button = Add<Button> ("phone button", 300f, -200f, 0f);
		cellPhone.buttonImage = Add<Image> ("phone button image", 300f, -200f, 0f);
		cellPhone.buttonImageText = Add<Text> ("phone button text", 300f, -200f, 0f);
		cellPhone.targerForPhone = target;
		cellPhone.objPlayer = player;
		cellPhone.objCamera = cam;
		cellPhone.phoneText = Add<Text> ("phone text", 0f, 0f, 0f);
		cellPhone.objHelloAgain = helloAgain.gameObject;
		cellPhone.phoneScreen = Add<Light> ("phone screen", 2f, 0.8f, 3f);
		// Awake runs last, once every field above is wired, and then goes through the objects in
		// the order they were created.
		Engine.Awake ();
	}

	// A new object with one component: world objects are placed by position, UI ones by localPosition.
	static T Add<T> (string name, float x, float y, float z) where T : Component, new() {
		var component = new GameObject (name).AddComponent<T> ();
		component.transform.position = component.transform.localPosition = new Vector3 (x, y, z);
		return component;
	}

	// The code hides a UI element by moving it to y = -1000.
	public static bool Shown (Behaviour ui) {
		return ui.enabled && ui.transform.localPosition.y > -1000f;
	}

	public bool Do (string line) {
		// Splitting without empty entries and joining with single spaces lets "upgrade   2" or "
		// click " match the fixed commands.
		var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		var command = string.Join (" ", words);
		float seconds, x, y;
		if (command == "click") {
			// A click on a hidden button is ignored, but the line still counts as accepted and the
			// state is printed.
			if (Shown (game.theButton)) {
				game.ButtonPressed ();
			}
		} else if (command == "upgrade 1" || command == "upgrade 2" || command == "upgrade 3") {
			if (Shown (game.Upgrades)) {
				// words[1] is always 1, 2 or 3 here, since the joined command matched exactly.
				game.UpgradeSelected (int.Parse (words[1]));
			}
		} else if (command == "phone") {
			if (Shown (cellPhone.button)) {
				cellPhone.ButtonPressed ();
			}
		} else if (words.Length == 2 && words[0] == "key") {
			// The key is down for this one frame only, since Engine.Frame clears Input.down after
			// running Update.
			Input.down.Add (words[1]);
			Engine.Frame ();
		} else if (words.Length == 2 && words[0] == "wait" && Number (words[1], out seconds)) {
			// Run turns seconds into Mathf.RoundToInt(seconds / 0.02) frames: wait 3.5 is 175
			// frames, and wait 0 runs none.
			Engine.Run (seconds);
		} else if (words.Length == 3 && words[0] == "hold" && Number (words[2], out seconds)) {
			// The key is down on the first frame and held on all of them, then released after the
			// last.
			Input.down.Add (words[1]);
			Input.held.Add (words[1]);
			Engine.Run (seconds);
			Input.held.Remove (words[1]);
		} else if (words.Length == 3 && words[0] == "mouse" && Number (words[1], out x) && Number (words[2], out y)) {
			// The mouse move counts for one frame; Engine.Frame resets both deltas to 0
			// afterwards.
			Input.mouseX = x;
			Input.mouseY = y;
			Engine.Frame ();
		} else {
			return false;
		}
		return true;
	}

	static bool Number (string word, out float number) {
		// The invariant culture makes "0.5" parse the same under any system locale;
		// NumberStyles.Float also takes a sign, a decimal point and an exponent.
		return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	}

	static string Sound (AudioSource sound) {
		return sound.isPlaying ? "playing, volume " + sound.volume.ToString ("0.00", CultureInfo.InvariantCulture) : "off";
	}

	static string Line (Slider line, Text numbers) {
		// Value and maximum are rounded to whole numbers, so 59.6 of 100 prints "60/100"; the
		// numbers text is added only while its Text is enabled.
		return Mathf.RoundToInt (line.value) + "/" + Mathf.RoundToInt (line.maxValue) + (numbers.enabled ? ", numbers " + numbers.text : "");
	}

	public void Print () {
		Console.WriteLine ("-- " + Time.time.ToString ("0.00", CultureInfo.InvariantCulture) + " s");
		Console.WriteLine (game.currentRule.text);
		if (Shown (game.progressBar)) {
			Console.WriteLine ("Green line: " + Line (game.progressBar, game.progressBarNumbers));
		}
		if (Shown (game.filler1)) {
			Console.WriteLine ("Red line: " + Line (game.filler1, game.filler1Numbers));
		}
		if (game.levelText.enabled) {
			Console.WriteLine (game.levelText.text);
		}
		if (Shown (game.Upgrades)) {
			Console.WriteLine ("Rewards: 1) " + game.upgradeSelect1Text.text + "  2) " + game.upgradeSelect2Text.text + "  3) " + game.upgradeSelect3Text.text);
		}
		if (game.welcomeScreen.enabled) {
			Console.WriteLine ("Screen: " + game.welcomeScreen.sprite.name + ", scale " + game.welcomeScreen.transform.localScale.x.ToString ("0.00", CultureInfo.InvariantCulture));
		}
		Console.WriteLine ("Background: " + (game.BackgroundImage.sprite == null ? "plain" : game.BackgroundImage.sprite.name));
		Console.WriteLine ("Computer says: " + voice.clip.name);
		Console.WriteLine ("Music: " + Sound (music) + "; hello again: " + Sound (helloAgain) + "; outdoor: " + Sound (outdoor));
		// Line breaks in the phone's text become " / " so the phone stays on one output line, and
		// an empty text adds nothing.
		Console.WriteLine ("Phone: at " + phone.transform.position + ", ring " + Sound (ring) + (cellPhone.buttonImage.enabled ? ", button blinks" : "") + (cellPhone.phoneText.text == "" ? "" : ", screen: " + cellPhone.phoneText.text.Replace ("\n", " / ")));
		Console.WriteLine ("Cursor " + (Screen.lockCursor ? "locked" : "free") + ", pointer " + (pointer.enabled ? "shown" : "hidden") + "; player at " + player.transform.position);
	}
}
