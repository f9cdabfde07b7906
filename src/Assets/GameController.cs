/*
 * Runs the clicking game. Each press of the main button fills the progress bar (the green line) up
 * to progressMax, and afterwards the bar drains toward progressMin, with each frame's loss, scaled
 * by convertRatio, added to filler1 (the red line). Filling filler1 raises the level, hides the
 * play controls and offers three upgrades; UpgradeSelected applies one and restores the controls.
 * gameProgress steps the tutorial rules, and once the last special upgrade is reached, pressing S
 * switches the player to walk mode.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameController : MonoBehaviour {

	private float progress = 50f;
	private float progressMax = 100f;
	private int gameProgress = 0; // 0 - intro, 1 - tutorial, 2 - select first upgrade
	public Button theButton;
	private float theButtonPositionY;
	public Slider progressBar;
	private float progressBarPositionY;
	/// <summary>
	/// Never assigned, so it keeps the float default 0 and the drain always heads toward 0.
	/// </summary>
	private float progressMin;
	private float progressStart;
	private float progressDelta;
	/// <summary>
	/// timeUpMax is the time a fill from 0 would take; a press from part-way takes proportionally
	/// less.
	/// </summary>
	private float timeUpMax = 2.0f;
	private float timeUp;
	/// <summary>
	/// Length of the drain after a fill; once it has passed, Update stops lowering progress until
	/// the next press.
	/// </summary>
	private float timeDown = 4.0f;
	private float timeStart;
	private int progressState = 0; // 0 - nothing, 1 - is pushed
	public Text currentRule;
	public Slider filler1;
	private float filler1positionY;
	private float filler1Max = 200f;
	private float filler1Min = 1f;

	public Text upgradeSelect1Text;
	public Text upgradeSelect2Text;
	public Text upgradeSelect3Text;

	public Image Upgrades;
	public Vector3 UpgradesPosition;

	/// <summary>
	/// upgrade1 and upgrade2 alternate between their two options on each pick; specialUpgrade
	/// advances from 0 to 4 and stays at 4.
	/// </summary>
	private int upgrade1 = 0; // 0 - faster, 1 - bigger goal
	private int upgrade2 = 0; // 0 - bigger conversion, 1 - faster decrease
	private int specialUpgrade = 0; // 0 - dispaly numbers, 1 - background, 2 - music, 3 - rules, 4 - cut red bar
	public Text progressBarNumbers;
	public Text filler1Numbers;
	public Image BackgroundImage;
	public Sprite newBackground;
	private float convertRatio = 1.0f;
	public GameObject MusicController;
	public GameObject ObjPlayer;
	private int walkMode = 0; // 0 - off, 1 - on
	public Text levelText;
	public Image welcomeScreen;
	private float welcomeScreenTimer;
	public Sprite comebackScreen;
	public GameObject monitor;

	// Use this for initialization
	void Awake () {
		timeStart = Time.time;
		progressStart = 50f;
		progressBar.maxValue = progressMax;
		filler1.maxValue = filler1Max;
		levelText.enabled = false;
		theButtonPositionY = theButton.transform.localPosition.y;
		progressBarPositionY = progressBar.transform.localPosition.y;
		filler1positionY = filler1.transform.localPosition.y;
		HideAndShow("First filler", true);
		HideAndShow ("Upgrade buttons", true);
		progressBarNumbers.enabled = false;
		filler1Numbers.enabled = false;
		welcomeScreenTimer = Time.time;
	}

	/// <summary>
	/// Hides a group by moving it to local y -1000 rather than disabling it; showing restores the y
	/// cached in Awake, or UpgradesPosition for the upgrade panel. Unknown group names do nothing.
	/// </summary>
	void HideAndShow(string hideObjects, bool hide){
		if (hideObjects == "Main Button and Progress Bar") {
			if (hide) {
				theButton.transform.localPosition = new Vector3 (theButton.transform.localPosition.x, -1000f, theButton.transform.localPosition.z);
				progressBar.transform.localPosition = new Vector3 (progressBar.transform.localPosition.x, -1000f, progressBar.transform.localPosition.z);
			} else {
				theButton.transform.localPosition = new Vector3 (theButton.transform.localPosition.x, theButtonPositionY, theButton.transform.localPosition.z);
				progressBar.transform.localPosition = new Vector3 (progressBar.transform.localPosition.x, progressBarPositionY, progressBar.transform.localPosition.z);
			}
		}
		if (hideObjects == "First filler") {
			if (hide) {
				filler1.transform.localPosition = new Vector3 (filler1.transform.localPosition.x, -1000f, filler1.transform.localPosition.z);
			} else {
				filler1.transform.localPosition = new Vector3 (filler1.transform.localPosition.x, filler1positionY, filler1.transform.localPosition.z);
			}
		}
		if (hideObjects == "Upgrade buttons") {
			if (hide) {
				Upgrades.transform.localPosition = new Vector3 (Upgrades.transform.localPosition.x, -1000f, Upgrades.transform.localPosition.z);
			} else {
				Upgrades.transform.localPosition = UpgradesPosition;
			}
		}
	}

	/// <summary>
	/// Takes 1, 2 or 3 from the panel's buttons; any other value applies nothing but still closes
	/// the panel.
	/// </summary>
	public void UpgradeSelected(int upgradeButton){
		switch (upgradeButton) {
		case 1:
			switch(upgrade1){
			case 0:
				// Scales the fill time by 0.6, e.g. from 2 s to 1.2 s.
				timeUpMax *= 0.6f;
				upgrade1 = 1;
				monitor.SendMessage("Say", "sweet");
				break;
			case 1:
				progressMax *= 1.3f;
				progressBar.maxValue = progressMax;
				// Each pick enlarges the bar by 10% only while its x scale is under 1.35; from 1.0
				// it grows 1.1, 1.21, 1.331, 1.4641 and then stops.
				if (progressBar.transform.localScale.x < 1.35) {
					progressBar.transform.localScale = new Vector3 (progressBar.transform.localScale.x * 1.1f, progressBar.transform.localScale.y * 1.1f, progressBar.transform.localScale.z);
				}
				upgrade1 = 0;
				monitor.SendMessage("Say", "excellent");
				break;
			}
			break;
		case 2:
			switch (upgrade2){
			case 0:
				convertRatio *= 1.15f;
				upgrade2 = 1;
				monitor.SendMessage("Say", "wise");
				break;
			case 1:
				// A shorter timeDown drains the bar faster, so it converts into the filler sooner.
				timeDown *= 0.8f;
				upgrade2 = 0;
				monitor.SendMessage("Say", "good");
				break;
			}
			break;
		case 3:
			switch (specialUpgrade){
			case 0:
				progressBarNumbers.enabled = true;
				filler1Numbers.enabled = true;
				specialUpgrade = 1;
				monitor.SendMessage("Say", "numbers");
				break;
			case 1:
				BackgroundImage.sprite = newBackground;
				BackgroundImage.color = Color.white;
				currentRule.color = Color.black;
				levelText.color = Color.black;
				specialUpgrade =2;
				monitor.SendMessage("Say", "picture");
				break;
			case 2:
				MusicController.SendMessage("MusicEnable");
				specialUpgrade = 3;
				monitor.SendMessage("Say", "music");
				break;
			case 3:
				currentRule.text = "Rules:\n1.Do meaningless things\n2.Have no fun\n3.Never press S on keyboard";
				specialUpgrade = 4;
				break;
			// specialUpgrade stays 4, so every later pick cuts filler1Max by a quarter, e.g. 250
			// to 187.5; reaching 4 also unlocks the S key in Update.
			case 4:
				filler1Max *= 0.75f;
				filler1.maxValue = filler1Max;
				monitor.SendMessage("Say", "oh_yeah");
				break;
			}
			break;
		}
		HideAndShow("Main Button and Progress Bar", false);
		HideAndShow ("First filler", false);
		HideAndShow ("Upgrade buttons", true);
		// gameProgress is 2 only after the first filled filler, so the fourth rule is added on the
		// first pick.
		if (gameProgress == 2) {
			monitor.SendMessage("Say", "rule4");
			currentRule.text = currentRule.text+"\n4. Repeat";
		}
	}

	/// <summary>
	/// Presses are ignored while a fill is running and count only once progressState is back to 0.
	/// </summary>
	public void ButtonPressed () {
		if (progressState == 0) {
			progressState = 1;
			progressStart = progress;
			timeStart = Time.time;
			// Fill time shrinks as progress grows: at 50/100 with timeUpMax 2, timeUp = 2 - 2 *
			// 0.5 = 1 s to reach the top.
			timeUp = timeUpMax - timeUpMax*(progressStart/progressMax);
			if (walkMode == 1) {
				// Rounding a value from 1 to 4 gives an integer from 1 to 4, choosing one of four
				// remarks while in walk mode.
				switch (Mathf.RoundToInt(Random.Range(1f, 4f))) {
				case 1:
					monitor.SendMessage ("Say", "stillClicking1");
					break;
				case 2:
					monitor.SendMessage ("Say", "stillClicking2");
					break;
				case 3:
					monitor.SendMessage ("Say", "stillClicking3");
					break;
				case 4:
					monitor.SendMessage ("Say", "stillClicking4");
					break;
				}
			}
		}
	}


	void Update () {
		// Fill phase: progress rises from the value at the press to progressMax; on reaching it,
		// the drain timer restarts from the top.
		if (progressState == 1) {
			progress = Mathf.Lerp (progressStart, progressMax, (Time.time - timeStart) / timeUp);
			if (progress >= progressMax) {
				progress = progressMax;
				progressStart = progress;
				progressState = 0;
				timeStart = Time.time;
				if (gameProgress == 0) {
					gameProgress = 1;
					monitor.SendMessage("Say", "rule2");
					currentRule.text = currentRule.text + "\n2. Fill the red line";
					HideAndShow ("First filler", false);
				}
			}
		} else if (Time.time - timeStart <= timeDown) {
			progressDelta = progress;
			progress = Mathf.Lerp (progressStart, progressMin, (Time.time - timeStart) / timeDown);
			progressDelta = progressDelta - progress;
			if (gameProgress > 0) {
				// The slider keeps its value at or below maxValue, so the level-up runs on a later
				// drain frame after the filler has reached filler1Max.
				if (filler1.value < filler1Max) {
					filler1.value = filler1.value + progressDelta*convertRatio;
					filler1Numbers.text = Mathf.RoundToInt(filler1.value).ToString() + "/" + (Mathf.RoundToInt(filler1Max).ToString());
				} else {
					filler1.value = filler1Min;
					progress = progressMin;
					gameProgress++;
					// Each level makes the filler 50 larger, e.g. 200, then 250, then 300, before
					// any cut from the special upgrade.
					filler1Max +=50f;
					filler1.maxValue = filler1Max;
					levelText.text = "Level: " + gameProgress.ToString();
					if (gameProgress == 2) {
						monitor.SendMessage("Say", "rule3");
						currentRule.text = currentRule.text + "\n3. Choose the reward";
						levelText.enabled = true;
					}
					HideAndShow("Main Button and Progress Bar", true);
					HideAndShow ("First filler", true);
					HideAndShow ("Upgrade buttons", false);

					switch(upgrade1){
					case 0:
						upgradeSelect1Text.text = "Fill speed (+40%)";
						break;
					case 1:
						upgradeSelect1Text.text = "Enlarge green line (+30%)";
						break;
					}
					
					switch (upgrade2){
					case 0:
						upgradeSelect2Text.text = "Increase convert green to red (+15%)";
						break;
					case 1:
						upgradeSelect2Text.text = "Rapid decrease (+20%)";
						break;
					}
					
					switch (specialUpgrade){
					case 0:
						upgradeSelect3Text.text = "Show numbers";
						break;
					case 1:
						upgradeSelect3Text.text = "Change background";
						break;
					case 2:
						upgradeSelect3Text.text = "Enable music";
						break;
					case 3:
						upgradeSelect3Text.text = "Real rules";
						break;
					default:
						upgradeSelect3Text.text = "Cut red bar by 25%";
						break;
					}
				}
			}
		}
		progressBar.value = progress;
		progressBarNumbers.text = (Mathf.RoundToInt(progressBar.value).ToString()) + "/" + (Mathf.RoundToInt(progressMax).ToString());

		// S works only once, after specialUpgrade reaches 4; walkMode then turns on the clicking
		// remarks in ButtonPressed.
		if (Input.GetKeyDown ("s") && specialUpgrade == 4 && walkMode == 0) {
			ObjPlayer.SendMessage ("WalkMode");
			walkMode = 1;
			currentRule.text = currentRule.text + "\n4. What are you doing?";
			monitor.SendMessage("Say", "whatAreYouDoing");
		}
		// Between 3 and 4 s after load the welcome image shrinks from full size to zero; after 4 s
		// it is hidden, switched to the comeback sprite and reset to full size.
		if (Time.time - welcomeScreenTimer > 3.0f && Time.time - welcomeScreenTimer < 4.0f && welcomeScreen.enabled) {
			welcomeScreen.transform.localScale = new Vector3 (Mathf.Lerp (1f, 0f, Time.time - welcomeScreenTimer - 3.0f), Mathf.Lerp (1f, 0f, Time.time - welcomeScreenTimer - 3.0f), 1f);
		}
		if (Time.time - welcomeScreenTimer > 4.0f && welcomeScreen.enabled) {
			welcomeScreen.enabled = false;
			welcomeScreen.sprite = comebackScreen;
			welcomeScreen.transform.localScale = new Vector3 (1, 1, 1);
		}

		// Moving more than 2.5 units from this object shows the screen again; coming back within
		// range hides it only in walk mode.
		if (Vector3.Distance (ObjPlayer.transform.position, transform.position) > 2.5) {
			welcomeScreen.enabled = true;
		} else {
			if (walkMode == 1) {
				welcomeScreen.enabled = false;
			}
		}
	}

}
