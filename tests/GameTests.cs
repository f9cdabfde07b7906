/*
 * xUnit tests that drive a fresh Scene through the same text commands a player types, then check
 * the game through the objects Scene wires: the clip name spoken, the rule text, what is Shown,
 * sounds and positions. Choose repeats click-and-wait until the reward panel appears, so tests
 * reach later levels with a few lines.
 */
using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xUnit builds a new GameTests for each test, so each test gets a fresh Scene with the
	/// engine's static state cleared.
	/// </summary>
	Scene scene = new Scene ();

	void Do (params string[] commands) {
		foreach (var command in commands) {
			// A line that Do rejects fails the test, with the command as the message.
			Assert.True (scene.Do (command), command);
		}
	}

	string Said { get { return scene.voice.clip.name; } }
	string Rules { get { return scene.game.currentRule.text; } }

	// Clicks and waits out each green line until the reward panel shows, then chooses the reward.
	string Choose (string upgrade) {
		// Each round clicks and then runs 300 frames; there are at most 20 rounds, and the loop
		// ends as soon as the panel is shown. Passing "wait 0" as the choice runs no frames and
		// leaves the panel open.
		for (int i = 0; i < 20 && !Scene.Shown (scene.game.Upgrades); i++) {
			Do ("click", "wait 6");
		}
		Do (upgrade);
		return Said;
	}

	[Fact]
	public void StartSaysRule1ShrinksTheWelcomeScreenIntoTheComebackOneAndRingsThePhone () {
		Assert.Equal ("Rule1", Said);
		Do ("wait 3.5");
		// xUnit rounds both values to one decimal place before comparing, so the scale only needs
		// to be close to 0.5.
		Assert.Equal (0.5f, scene.game.welcomeScreen.transform.localScale.x, 1);
		var blink = scene.cellPhone.phoneScreen.intensity;
		Do ("wait 0.6");
		Assert.False (scene.game.welcomeScreen.enabled);
		Assert.Equal ("comeback", scene.game.welcomeScreen.sprite.name);
		Assert.True (scene.ring.isPlaying);
		Assert.NotEqual (blink, scene.cellPhone.phoneScreen.intensity);
	}

	[Fact]
	public void FirstFullGreenLineAddsRule2AndShowsTheRedLine () {
		Assert.False (Scene.Shown (scene.game.filler1));
		Do ("wait 4", "click", "wait 2.1");
		Assert.Equal ("Rule2", Said);
		Assert.Equal ("Rules:\n1. Press the button\n2. Fill the red line", Rules);
		Assert.True (Scene.Shown (scene.game.filler1));
		Do ("wait 2");
		Assert.InRange (scene.game.filler1.value, 40f, 60f);
	}

	[Fact]
	public void FullRedLineRaisesTheLevelAndShowsTheRewards () {
		Choose ("wait 0");
		Assert.Equal ("Level: 2", scene.game.levelText.text);
		Assert.True (scene.game.levelText.enabled);
		Assert.Equal ("Rule3", Said);
		Assert.EndsWith ("\n3. Choose the reward", Rules);
		Assert.False (Scene.Shown (scene.game.theButton) || Scene.Shown (scene.game.progressBar) || Scene.Shown (scene.game.filler1));
		Assert.Equal ("Fill speed (+40%)", scene.game.upgradeSelect1Text.text);
		Assert.Equal ("Increase convert green to red (+15%)", scene.game.upgradeSelect2Text.text);
		Assert.Equal ("Show numbers", scene.game.upgradeSelect3Text.text);
	}

	[Fact]
	public void EachRewardButtonAlternatesItsRewardsAndTheFirstChoiceAddsRule4 () {
		Assert.Equal ("Rule4", Choose ("upgrade 1"));
		Assert.True (Scene.Shown (scene.game.theButton) && Scene.Shown (scene.game.progressBar) && Scene.Shown (scene.game.filler1));
		Assert.False (Scene.Shown (scene.game.Upgrades));
		Assert.Equal ("upgrades_excellent", Choose ("upgrade 1"));
		Assert.Equal ("upgrades_wise_choose", Choose ("upgrade 2"));
		Assert.Equal ("upgrades_good", Choose ("upgrade 2"));
		Assert.Equal ("upgrades_numbers", Choose ("upgrade 3"));
		Assert.True (scene.game.progressBarNumbers.enabled && scene.game.filler1Numbers.enabled);
		Assert.Equal ("upgrades_picture", Choose ("upgrade 3"));
		Assert.Equal ("new background", scene.game.BackgroundImage.sprite.name);
		// Splitting on "4. Repeat" yields two parts only when the phrase appears exactly once.
		Assert.Equal (2, Rules.Split ("4. Repeat").Length);
	}

	[Fact]
	public void EnableMusicFadesTheMusicInOverFiveSeconds () {
		Choose ("upgrade 3");
		Choose ("upgrade 3");
		Assert.Equal ("upgrades_music", Choose ("upgrade 3"));
		Do ("wait 2.5");
		Assert.Equal (0.5f, scene.music.volume, 1);
		Do ("wait 3");
		Assert.Equal (1f, scene.music.volume);
	}

	[Fact]
	public void SStartsWalkModeOnlyAfterRealRules () {
		Do ("key s");
		Assert.False (Screen.lockCursor);
		for (int i = 0; i < 4; i++) {
			Choose ("upgrade 3");
		}
		Assert.StartsWith ("Rules:\n1.Do meaningless things", Rules);
		Do ("key s");
		Assert.Equal ("whatAreYouDoing", Said);
		Assert.EndsWith ("\n4. What are you doing?", Rules);
		Assert.True (Screen.lockCursor && scene.pointer.enabled);
		Assert.Equal (60f, scene.cam.GetComponent<Camera> ().fieldOfView);
		Do ("wait 4", "click");
		Assert.Contains (Said, new[] { "ou", "ae", "faster", "yes" });
	}

	[Fact]
	public void WalkModeWalksAwayFromTheDeskAndBackUntilThePhoneIsAnswered () {
		for (int i = 0; i < 4; i++) {
			Choose ("upgrade 3");
		}
		// For the player's WalkController, mouse 36 adds 36 × 5 = 180 degrees of yaw in one frame,
		// and each second of held W is 50 frames of 5 × 0.02 = 0.1, so hold w 1 walks 5 units; the
		// camera's tilt-only controller ignores the horizontal move.
		Do ("key s", "mouse 36 0", "hold w 1");
		Assert.True (scene.game.welcomeScreen.enabled);
		Do ("hold w 5");
		Assert.True (scene.outdoor.volume > 0f);
		Do ("mouse 36 0", "hold w 6");
		Assert.False (scene.game.welcomeScreen.enabled);
		Do ("phone", "hold w 1");
		// The player should end back near its start at (0, 1, 0), to one decimal.
		Assert.Equal (0f, Vector3.Distance (scene.player.transform.position, new Vector3 (0f, 1f, 0f)), 1);
	}

	[Fact]
	public void AnsweringThePhoneBringsItToThePlayerAndEndsTheGame () {
		Do ("phone");
		Assert.False (scene.cellPhone.button.enabled || scene.cellPhone.buttonImage.enabled || scene.ring.isPlaying);
		Do ("wait 4.1");
		Assert.Equal (scene.target.transform.position, scene.phone.transform.position);
		Assert.Equal (0f, scene.cam.transform.eulerAngles.x, 0);
		Assert.True (scene.helloAgain.isPlaying);
		Do ("wait 2.5");
		Assert.Equal ("Good news\nWe can be together\nforever", scene.cellPhone.phoneText.text);
		Do ("wait 3", "phone", "wait 0.1");
		Assert.Equal ("one game\none screen\none life\nand game is over", scene.cellPhone.phoneText.text);
		Assert.Equal (scene.target.transform.position, scene.phone.transform.position);
	}

	[Fact]
	public void HiddenButtonsAndUnreadableLinesDoNothing () {
		// A reward choice while the panel is hidden is accepted as a command but changes nothing.
		Do ("upgrade 1");
		Assert.Equal ("Rule1", Said);
		Choose ("wait 0");
		var green = scene.game.progressBar.value;
		Do ("click", "wait 1");
		Assert.Equal (green, scene.game.progressBar.value);
		// "upgrade 4" matches no command and "soon" is not a number, so Do returns false for both.
		Assert.False (scene.Do ("upgrade 4"));
		Assert.False (scene.Do ("wait soon"));
	}
}
