// The host's part of the GamePlay scene: Unity would load these objects from the scene file and set
// the fields wired in its inspector; here they are built in code, with blank art and sound.
using System.Collections.Generic;
using UnityEngine;
using GameGlobalInfo;

public class GamePlayScene
{
	/// <summary>
	/// Index c of this array is the category index everywhere in the class: it picks the GlobalInfo
	/// kill table in Quota and the label in scores. The names also build object names and person
	/// tags, so category 0 with n = 1 gives the tag "SwimWoman".
	/// </summary>
	public static readonly string[] Categories = { "Swim", "Boat", "Yacht", "Beach", "House" };
	public PlayerController player;
	/// <summary>
	/// Build puts this on the same object as player, so the message Reach sends goes to both
	/// scripts.
	/// </summary>
	public KillScript kill;
	public UILabel[] scores = new UILabel[5];
	// The people of the level, in the order the player swims to them.
	public List<GameObject> people = new List<GameObject>();

	/// <summary>
	/// Builds a five-element array from the GlobalInfo tables in Categories order on every call,
	/// then indexes it by category and level. A category outside 0 to 4 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static int Quota(int category, int level)
	{
		var kills = new[] { GlobalInfo.swimmanKills, GlobalInfo.boatmanKills, GlobalInfo.yachtmanKills, GlobalInfo.beachmanKills, GlobalInfo.housemanKills };
		return kills[category][level];
	}

	/// <summary>
	/// The active flag is set before any component is added. So on an inactive object AddComponent
	/// does not run Awake; that waits until a frame finds the object active in the hierarchy.
	/// </summary>
	public static GameObject Make(string name, string tag = "Untagged", bool active = true, Transform parent = null)
	{
		var g = new GameObject(name);
		g.tag = tag;
		g.SetActive(active);
		g.transform.parent = parent;
		return g;
	}

	// The objects of GamePlay for the level GlobalInfo.selLevelNo; they start with the first frame.
	public static GamePlayScene Build()
	{
		var scene = new GamePlayScene();
		// The level is zero-based, because Program subtracts 1 from its argument. Level 2, for
		// example, puts the camera at x 2000, the same x as Start3.
		int level = GlobalInfo.selLevelNo;
		Make("Constant").AddComponent<Constant>();
		Make("RewardNode").AddComponent<RewardNode>();
		var camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(1000 * level, 30, -60);

		var body = Make("Player");
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		var p = scene.player = body.AddComponent<PlayerController>();
		var k = scene.kill = body.AddComponent<KillScript>();
		k.playerCtl = p;
		p.playerAnimation = body.AddComponent<Animation>();
		// Every clip lasts 1 second. PlayerWalk, LeftRound and RightRound loop; Eat, Jump and
		// Death play once and then stop.
		foreach (var clip in new[] { "PlayerWalk", "LeftRound", "RightRound", "Eat", "Jump", "Death" })
			p.playerAnimation.AddClip(new AnimationClip { length = 1, wrapMode = clip.Contains("Walk") || clip.Contains("Round") ? WrapMode.Loop : WrapMode.Once }, clip);
		// One AudioSource serves all three fields, so playing through one of them also sets
		// isPlaying on the others.
		p.gameAudioSource = k.whaleAudio = k.killAudioSrc = body.AddComponent<AudioSource>();
		p.playerVoice = new AudioClip();
		p.breakSound = k.breakSound = new AudioClip();
		k.deaManVoice = new AudioClip();
		k.deaWomanVoice = new AudioClip();
		p.TargetTexture = new Texture2D(64, 64);
		p.myTouchController = k.myTouchController = Make("TouchController").AddComponent<TouchController>();
		p.uiControlls = k.uiControlls = Make("UIControlls");
		p.waterParticle = Make("WaterParticle", active: false);
		k.bloodPaticle = Make("Blood").AddComponent<ParticleSystem>();
		k.killWaterPaticle = Make("KillWater").AddComponent<ParticleSystem>();
		k.deckPaticle = Make("DeckPieces").AddComponent<ParticleSystem>();
		p.fadePlane = k.fadePlane = Make("FadePlane");
		p.fadePlane.AddComponent<Renderer>();
		p.timeSlider = k.timeSlider = Make("TimeSlider").AddComponent<UISlider>();
		p.LevelLabel = Make("LevelLabel", active: false).AddComponent<UILabel>();
		p.pauseWin = Make("pauseWin", active: false);
		p.exitWin = Make("exitWin", active: false);
		p.FailedWin = k.FailedWin = Make("FailedWin", active: false);
		p.CongratWin = k.CongratWin = Make("CongratWin", active: false);
		k.lastCongratWin = Make("lastCongratWin", active: false);
		// The labels sit on the window objects themselves, so they share the windows' active
		// state.
		k.congswimScoreLabel = p.CongratWin.AddComponent<UILabel>();
		k.lastCongswimScoreLabel = k.lastCongratWin.AddComponent<UILabel>();

		p.scorePos1 = Make("ScorePos1").transform;
		p.scorePos2 = Make("ScorePos2").transform;
		p.scorePos2.position = new Vector3(0, -40, 0);
		// This builds objects named like "SwimmanScore". They start inactive, and Program's
		// Counters prints only the labels that the scripts have switched on.
		for (int c = 0; c < 5; c++) scene.scores[c] = Make(Categories[c] + "manScore", active: false).AddComponent<UILabel>();
		p.swimmanScore = scene.scores[0];
		p.boatmanScore = scene.scores[1];
		p.yachtmanScore = scene.scores[2];
		p.beachmanScore = scene.scores[3];
		p.housemanScore = scene.scores[4];
		p.swimmanScorePos = p.swimmanScore.gameObject;
		p.boatmanScorePos = p.boatmanScore.gameObject;
		p.yachtmanScorePos = p.yachtmanScore.gameObject;
		p.beachmanScorePos = p.beachmanScore.gameObject;
		p.housemanScorePos = p.housemanScore.gameObject;

		p.levelSets = new GameObject[5];
		p.playerStartPositions = new Transform[5];
		// There are five level sets, all inactive, with Start(i+1) at x = 1000 * i.
		for (int i = 0; i < 5; i++) {
			p.levelSets[i] = Make("Level" + (i + 1), active: false);
			p.playerStartPositions[i] = Make("Start" + (i + 1)).transform;
			p.playerStartPositions[i].position = new Vector3(1000 * i, 0, 0);
		}
		// Each person lies ahead of the start, a man and a woman in turn, with a figure to hide.
		for (int c = 0; c < 5; c++) {
			// n restarts at 0 for each category, so each category's first person is tagged Man.
			for (int n = 0; n < Quota(c, level); n++) {
				// The person hangs under the inactive level set, so it stays inactive in the
				// hierarchy until the scripts activate that set.
				var person = Make(Categories[c] + "Person", Categories[c] + (n % 2 == 0 ? "Man" : "Woman"), parent: p.levelSets[level].transform);
				// z counts across all categories, so the people list is in rising z order, which
				// Program walks through. With quotas 2 and 1 for the first two categories, the
				// people land at z 200 and 400 (Swim) and z 600 (Boat).
				person.transform.position = new Vector3(1000 * level, 0, 200 * (scene.people.Count + 1));
				person.AddComponent<Collider>();
				var figure = Make("Figure", "TargetMan", parent: person.transform);
				figure.transform.position = person.transform.position;
				person.AddComponent<ManScript>().man = figure;
				scene.people.Add(person);
			}
		}
		return scene;
	}

	// What the physics engine does when the player reaches a person.
	public void Reach(GameObject person)
	{
		// Hands the person's Collider to OnTriggerEnter on the scripts of the player object. The
		// distance is not checked, so the caller must move the player close first.
		player.gameObject.SendMessage("OnTriggerEnter", person.GetComponent<Collider>());
	}
}
