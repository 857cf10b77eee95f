/*
 * Drives the GamePlay level scripts through built scenes and simulated frames, then checks
 * positions, counters, animations, windows, saved progress and the calls recorded for the channel
 * host. Each test gets its level from Level, which sets the selected level, builds the scene, sets
 * the channel and runs one 0.125 second frame before the test acts. Time moves only through
 * Frames, so each wait is a frame count times the frame length. Input, collisions and targets are
 * fed in between frames. A test that builds a level twice calls Application.Reset itself between
 * the two builds.
 */
using System.Linq;
using GameGlobalInfo;
using UnityEngine;
using Xunit;

// A level of GamePlay, built as the example builds it, and the scripts beside it.
public class GamePlayTests : HostTest
{
	static GlobalInfo.enumGameState State { get { return GlobalInfo.gameState; } }

	// Something the player can run into.
	static GameObject Thing(string tag)
	{
		var thing = GamePlayScene.Make(tag, tag);
		thing.AddComponent<Collider>();
		return thing;
	}

	/// <summary>
	/// Each counters string lists the five score counters in order: "quota / eaten" for a shown
	/// counter and empty for a hidden one, so level 0 shows quotas of 3 and 2. At the start the
	/// test expects a full timer, music playing and the two interstitial calls an OPPO start makes.
	/// The level label stays up for six frames after Level's first frame and is gone on the eighth,
	/// one second in.
	/// </summary>
	[Theory]
	[InlineData(0, "3 / 0|2 / 0|||")]
	[InlineData(1, "5 / 0|||3 / 0|")]
	[InlineData(2, "10 / 0||3 / 0||")]
	[InlineData(3, "||8 / 0||")]
	[InlineData(4, "||||10 / 0")]
	public void LevelStartSetsUpTheLevelAndItsCounters(int level, string counters)
	{
		var scene = Level(level, Constant.QuDaoType.OPPO);
		var p = scene.player;
		Assert.Equal(level, System.Array.FindIndex(p.levelSets, set => set.activeSelf));
		Assert.Equal(p.playerStartPositions[level].position, p.transform.position);
		Assert.Equal(counters, string.Join("|", scene.scores.Select(s => s.gameObject.activeSelf ? s.text : "")));
		Assert.True(p.timeSlider.value > 0.99f && p.gameAudioSource.isPlaying);
		Assert.Equal(new[] { "openInsert(0)", "openInsert(1)" }, HostCalls);
		Assert.Equal("关卡 " + (level + 1), p.LevelLabel.text);
		Frames(6);
		Assert.True(p.LevelLabel.gameObject.activeSelf);
		Frames(1);
		Assert.False(p.LevelLabel.gameObject.activeSelf);
	}

	/// <summary>
	/// A saved isSound of 1 keeps the music off, and a pause followed by a resume must not start
	/// it.
	/// </summary>
	[Fact]
	public void SoundOffKeepsTheMusicStopped()
	{
		PlayerPrefs.SetInt("isSound", 1);
		var p = Level(0).player;
		Assert.False(p.gameAudioSource.isPlaying);
		p.GamePause();
		p.GameResume();
		Assert.False(p.gameAudioSource.isPlaying);
	}

	/// <summary>
	/// One frame with Vertical at 1 moves the player 100 along z and starts the water particles and
	/// the walk clip. A Horizontal of 0.8 turns the player right within one frame, and -0.8 held
	/// for three frames swings the forward vector to negative x.
	/// </summary>
	[Fact]
	public void TheStickDrivesThePlayer()
	{
		var p = Level(0).player;
		Input.SetAxis("Vertical", 1);
		Frames(1);
		Assert.Equal(new Vector3(0, 0, 100), p.transform.position);
		Assert.True(p.waterParticle.activeSelf && p.playerAnimation.IsPlaying("PlayerWalk"));
		Input.SetAxis("Horizontal", 0.8f);
		Frames(1);
		Assert.True(p.playerAnimation.IsPlaying("RightRound") && p.transform.forward.x > 0);
		Input.SetAxis("Horizontal", -0.8f);
		Frames(3);
		Assert.True(p.playerAnimation.IsPlaying("LeftRound") && p.transform.forward.x < 0);
	}

	[Fact]
	public void ADashLastsItsSecondsTheVoiceSoundsAndAJumpLastsItsClip()
	{
		var p = Level(0).player;
		Input.SetKey(KeyCode.UpArrow, true);
		Frames(6);
		// Holding UpArrow dashes. Six frames give 6 × 3500 × 0.125 = 2625 along z, with the walk
		// clip at speed 7. The seventh frame adds no distance and the speed falls back to 1.
		Assert.Equal((6 * 3500 * 0.125f, 7f), (p.transform.position.z, p.playerAnimation["PlayerWalk"].speed));
		Frames(1);
		Assert.Equal((6 * 3500 * 0.125f, 1f), (p.transform.position.z, p.playerAnimation["PlayerWalk"].speed));

		// The voice plays as a one-shot. The jump clip is still playing after seven frames, and
		// walking returns on the eighth.
		p.OnPlayerVoice();
		Assert.Same(p.playerVoice, p.gameAudioSource.oneShot);
		p.Jump();
		Frames(7);
		Assert.True(p.playerAnimation.IsPlaying("Jump"));
		Frames(1);
		Assert.True(p.playerAnimation.IsPlaying("PlayerWalk"));
	}

	[Fact]
	public void TheGroundUnlocksRotationAndStopsJumpsAndABlockOnTheRightPushesBack()
	{
		var p = Level(0).player;
		var ground = new Collision { gameObject = GamePlayScene.Make("Ground", "Plane") };
		// While the player touches an object tagged Ground, rotation is unlocked and Jump starts
		// no clip. Leaving the ground locks rotation again.
		p.gameObject.SendMessage("OnCollisionEnter", ground);
		p.Jump();
		Assert.False(p.GetComponent<Rigidbody>().freezeRotation || p.playerAnimation.IsPlaying("Jump"));
		p.gameObject.SendMessage("OnCollisionExit", ground);
		Assert.True(p.GetComponent<Rigidbody>().freezeRotation);

		// A Block_R at x = 1.5 pushes the player back, and after one frame the expected z is -3 ×
		// 0.125 = -0.375.
		var block = Thing("Block_R");
		block.transform.position = new Vector3(1.5f, 0, 0);
		Frames(1);
		Assert.Equal(-3 * 0.125f, p.transform.position.z, 4);
	}

	[Fact]
	public void EatingEveryQuotaWinsTheLevel()
	{
		var scene = Level(0, Constant.QuDaoType.OPPO);
		var p = scene.player;
		HostCalls.Clear();
		// Reaching a person counts it as 3 / 1, plays the eat clip and pushes the timer above
		// full. It also hides the person and its man child and plays deaManVoice. The second
		// person plays deaWomanVoice.
		scene.Reach(scene.people[0]);
		Assert.Equal("3 / 1", p.swimmanScore.text);
		Assert.True(p.playerAnimation.IsPlaying("Eat") && p.timeSlider.value > 1);
		Assert.False(scene.people[0].activeSelf || scene.people[0].GetComponent<ManScript>().man.activeSelf);
		Assert.Same(scene.kill.deaManVoice, scene.kill.whaleAudio.oneShot);
		scene.Reach(scene.people[1]);
		Assert.Same(scene.kill.deaWomanVoice, scene.kill.whaleAudio.oneShot);
		foreach (var person in scene.people.Skip(2)) scene.Reach(person);
		Assert.Equal(("3 / 3", "2 / 2"), (p.swimmanScore.text, p.boatmanScore.text));
		// The win window waits eight frames, one second, after the last quota is filled. It then
		// stops time, dims the fade plane to alpha 0.7, saves max level 1 and adds the
		// openInsert(5) call.
		Frames(7);
		Assert.False(p.CongratWin.activeSelf);
		Frames(1);
		Assert.True(p.CongratWin.activeSelf);
		Assert.Equal((1, 0f, 0.7f), (GlobalInfo.getMaxLevel(), Time.timeScale, p.fadePlane.renderer.material.color.a));
		Assert.Equal(new[] { "openInsert(0)", "openInsert(1)", "openInsert(5)" }, HostCalls);
	}

	[Fact]
	public void OnlyTheEatenCountAndOnlyUpToTheirQuota()
	{
		var scene = Level(0);
		var people = scene.people;
		// While the stick is pulled back, reaching a person counts nothing and leaves the person
		// in place.
		Input.SetAxis("Vertical", -1);
		scene.Reach(people[0]);
		Assert.Equal(("3 / 0", true), (scene.player.swimmanScore.text, people[0].activeSelf));
		Input.SetAxis("Vertical", 0);
		// With its man child hidden, the person is removed but still not counted.
		people[0].GetComponent<ManScript>().man.SetActive(false);
		scene.Reach(people[0]);
		Assert.Equal(("3 / 0", false), (scene.player.swimmanScore.text, people[0].activeSelf));

		scene.Reach(people[1]);
		scene.Reach(people[2]);
		// Extra targets past the quotas leave the counters capped at 3 / 3 and 2 / 2, and filling
		// both quotas ends the level.
		foreach (var extra in new[] { "SwimMan", "BoatWoman", "BoatMan" }) scene.Reach(Thing(extra));
		Assert.Equal(("3 / 3", "2 / 2"), (scene.player.swimmanScore.text, scene.player.boatmanScore.text));
		Assert.Equal(GlobalInfo.enumGameState.LevelEnd, State);
	}

	[Fact]
	public void ALevelIsWonOnlyWhenEveryQuotaIsMet()
	{
		var scene = Level(0);
		// Three of the five people leave a quota open, so nine frames later the level is still
		// running and no win window shows.
		foreach (var person in scene.people.Take(3)) scene.Reach(person);
		Frames(9);
		Assert.Equal((GlobalInfo.enumGameState.Ingame, false), (State, scene.player.CongratWin.activeSelf));
	}

	[Fact]
	public void MaxLevelNeverGoesDownAndTheFifthLevelEndsTheGame()
	{
		// The saved max level of 3 must survive Application.Reset between the two runs. Winning
		// level 0 does not lower it. Winning level 4 shows lastCongratWin instead of CongratWin
		// and still leaves it at 3.
		PlayerPrefs.SetInt("MaxLevel", 3);
		foreach (var level in new[] { 0, 4 }) {
			Application.Reset();
			var scene = Level(level);
			foreach (var person in scene.people) scene.Reach(person);
			Frames(8);
			Assert.Equal((level == 0, level == 4), (scene.player.CongratWin.activeSelf, scene.kill.lastCongratWin.activeSelf));
			Assert.Equal(3, GlobalInfo.getMaxLevel());
		}
	}

	[Fact]
	public void ADeckBreaksAndABuildingCrashes()
	{
		var scene = Level(0);
		var deck = Thing("Deck");
		// Reaching a Deck starts its particles and the break sound. The deck stays for three
		// frames and is gone on the fourth, half a second later.
		scene.Reach(deck);
		Assert.True(scene.kill.deckPaticle.isPlaying);
		Assert.Same(scene.kill.breakSound, scene.kill.whaleAudio.oneShot);
		Frames(3);
		Assert.True(deck.activeSelf);
		Frames(1);
		Assert.False(deck.activeSelf);

		// Clearing the one-shot first shows that the Building plays the break sound itself.
		scene.kill.whaleAudio.oneShot = null;
		scene.Reach(Thing("Building"));
		Assert.Same(scene.kill.breakSound, scene.kill.whaleAudio.oneShot);
	}

	[Fact]
	public void AnEmptyTimerFailsTheLevel()
	{
		var p = Level(0, Constant.QuDaoType.OPPO).player;
		HostCalls.Clear();
		// At 0.5 seconds per frame, the timer is not yet empty after 79 frames (39.5 s) but is
		// empty after 81 (40.5 s). At that point the death clip plays and the level ends.
		Frames(79, 0.5f);
		Assert.True(p.timeSlider.value > 0 && State == GlobalInfo.enumGameState.Ingame);
		Frames(2, 0.5f);
		Assert.True(p.playerAnimation.IsPlaying("Death") && State == GlobalInfo.enumGameState.LevelEnd);
		// The failure window appears on the sixth frame after that, 3 seconds later, with time
		// stopped, alpha at 0.7 and the openInsert(5) call added.
		Frames(5, 0.5f);
		Assert.False(p.FailedWin.activeSelf);
		Frames(1, 0.5f);
		Assert.True(p.FailedWin.activeSelf);
		Assert.Equal((0f, 0.7f), (Time.timeScale, p.fadePlane.renderer.material.color.a));
		Assert.Equal(new[] { "openInsert(0)", "openInsert(1)", "openInsert(5)" }, HostCalls);
	}

	[Fact]
	public void FailureWaitsForTheSwimClip()
	{
		var scene = Level(0);
		scene.Reach(scene.people[0]);
		// Emptying the timer right after eating does not end the level at once: four frames leave
		// it Ingame, and the fifth ends it.
		scene.player.timeSlider.value = 0;
		Frames(4);
		Assert.Equal(GlobalInfo.enumGameState.Ingame, State);
		Frames(1);
		Assert.Equal(GlobalInfo.enumGameState.LevelEnd, State);
	}

	[Fact]
	public void PauseDimsAndStopsUntilResume()
	{
		var p = Level(0, Constant.QuDaoType.OPPO).player;
		HostCalls.Clear();
		// Escape pauses within one frame. Time stops, the pause window shows, the music and touch
		// controller stop and the fade plane reaches alpha 0.7. The host calls are checked in the
		// order recorded by then.
		Input.SetKey(KeyCode.Escape, true);
		Frames(1);
		Assert.Equal((0f, true, false, false), (Time.timeScale, p.pauseWin.activeSelf, p.gameAudioSource.isPlaying, p.myTouchController.gameObject.activeSelf));
		Assert.Equal(0.7f, p.fadePlane.renderer.material.color.a, 4);
		Assert.Equal(new[] { "openInsert(5)", "openInsert(0)", "openInsert(1)" }, HostCalls);
		p.GameResume();
		Assert.Equal((1f, false, true, true), (Time.timeScale, p.pauseWin.activeSelf, p.gameAudioSource.isPlaying, p.myTouchController.gameObject.activeSelf));
		Assert.Equal(0f, p.fadePlane.renderer.material.color.a);

		// From a pause, No in the exit window restores time, music, touch controls and uiControlls
		// and clears the fade. Yes asks the application to quit.
		p.GamePause();
		p.ShowExit();
		Assert.True(p.exitWin.activeSelf);
		p.quitNoButtonPress();
		Assert.Equal((false, 1f, true, true), (p.exitWin.activeSelf, Time.timeScale, p.gameAudioSource.isPlaying, p.myTouchController.gameObject.activeSelf));
		Assert.Equal((true, 0f), (p.uiControlls.activeSelf, p.fadePlane.renderer.material.color.a));
		p.quitYesButtonPress();
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void TheWindowsButtonsLoadTheirScenes()
	{
		var p = Level(2).player;
		p.NextLevel();
		Assert.Equal((3, "GamePlay"), (GlobalInfo.selLevelNo, Application.loadedLevelName));
		// Clearing the loaded name between calls makes each button prove its own load.
		Application.loadedLevelName = "";
		p.Replay();
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Application.loadedLevelName = "";
		p.Retry();
		Assert.Equal("GamePlay", Application.loadedLevelName);
		p.LoadMainMenu();
		Assert.Equal(("MainMenu", "destroyBanner()"), (Application.loadedLevelName, HostCalls.Last()));
	}

	[Fact]
	public void NumberKeysOneToFiveLoadTheirLevelsAndSixDoesNothing()
	{
		for (int key = 1; key <= 6; key++) {
			// The reset empties the loaded name left by the previous key, so the check for key 6
			// can expect an empty name.
			Application.Reset();
			Level(1);
			// Key n maps to Alpha1 plus n - 1. Keys 1 to 5 select level n - 1 and load GamePlay.
			// Key 6 loads nothing and leaves selected level 1, which Level(1) set.
			Input.SetKey(KeyCode.Alpha1 + (key - 1), true);
			Frames(1);
			Assert.Equal((key <= 5 ? key - 1 : 1, key <= 5 ? "GamePlay" : ""), (GlobalInfo.selLevelNo, Application.loadedLevelName));
		}
	}

	[Fact]
	public void MarkersAreDrawnAboveTheTargetsAheadAndNear()
	{
		var scene = Level(0);
		// Five markers are drawn after the first frame, and the first is centred at x = 400, half
		// of the 800 pixel screen width.
		Assert.Equal(5, GUI.drawn.Count);
		var first = GUI.drawn[0].position;
		Assert.Equal(400f, first.x + first.width / 2, 3);
		// Eating one person and moving another's man child to z = 6000 leaves three markers.
		// Turning the player to face backwards leaves none.
		scene.Reach(scene.people[0]);
		scene.people[4].GetComponent<ManScript>().man.transform.position = new Vector3(0, 0, 6000);
		Frames(1);
		Assert.Equal(3, GUI.drawn.Count);
		scene.player.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		Frames(1);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void PathGivesItsPointsAndDrawsRedLinesWhileDebugging()
	{
		var path = Add<Path2>("Path");
		path.pointA = new[] { 0, 10, 20 }.Select(z => {
			var point = new GameObject("Point").transform;
			point.position = new Vector3(0, 0, z);
			return point;
		}).ToArray();
		// Length counts the points, so three points give 3, and GetPoint returns each point's
		// position.
		Assert.Equal((3f, new Vector3(0, 0, 10)), (path.Length, path.GetPoint(1)));
		Frames(1);
		var a = path.GetPoint(0);
		var b = path.GetPoint(1);
		var c = path.GetPoint(2);
		// With isDebug on, each frame draws a red line between each pair of consecutive points, so
		// three points give two lines. With isDebug off, a frame draws none.
		Assert.Equal(new[] { (a, b, Color.red), (b, c, Color.red) }, Debug.lines);
		path.isDebug = false;
		Frames(1);
		Assert.Empty(Debug.lines);
	}

	[Fact]
	public void GuiScaleScalesItsChildrenFrom800x480ToTheScreen()
	{
		// Against the 800 × 480 base, 1200 × 960 scales widths by 1.5 and heights by 2. The inset
		// (10, 20, 100, 50) becomes (15, 40, 150, 100) and the offset (10, 20) becomes (15, 40).
		// Font size 15 × 1.5 = 22.5 is expected as 22.
		Screen.SetResolution(1200, 960, true);
		var gui = Add<GuiScale>("GUI");
		var icon = Add<GUITexture>("Icon");
		icon.transform.parent = gui.transform;
		icon.pixelInset = new Rect(10, 20, 100, 50);
		var label = Add<GUIText>("Label");
		label.transform.parent = gui.transform;
		label.pixelOffset = new Vector2(10, 20);
		label.fontSize = 15;
		Frames(1);
		Assert.Equal(new Rect(15, 40, 150, 100), icon.pixelInset);
		Assert.Equal((new Vector2(15, 40), 22), (label.pixelOffset, label.fontSize));
	}
}
