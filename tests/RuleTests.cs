/*
 * Checks the branches that the jobs rely on, mostly through theories whose rows each load a level,
 * set score fields, end the level with EndLevel and read the message, the Next button and
 * PlayerPrefs. EndLevel sends the player to Finish in a race and every protester to Exit
 * otherwise, so scores set beforehand add to what that walk produces. Other facts rename or add
 * scene objects, or set protester flags directly, to reach cases the jobs don't cover.
 */
using UnityEngine;
using Xunit;
using State = IAControll.EnemyState;

// The rules and branches that the jobs rest on.
public class RuleTests : Play {

	[Theory]
	[InlineData (0, 0, 4, "Uncontrolled disturbances!", false, 0)]
	[InlineData (0, 2, 4, "Manifestation out of control!", false, 0)]
	[InlineData (7, 11, 0, "Bad Police Action!", false, 1)]
	[InlineData (0, 0, 0, "Dissolved Manifestation!", true, 1)]
	public void ARiotsMessageNextAndUnlockFollowTheScore (int dispersedBefore, int ko, int assaults, string message, bool next, int finish2) {
		// In the riot rows EndLevel sends the three protesters to Exit, so the dispersal count
		// rises by 3 on top of dispersedBefore.
		Load ("Escenario1");
		game.scorePlayer = dispersedBefore;
		game.konumRiot = ko;
		game.scoreRiot = assaults;
		// The third row stores the unlock while still hiding Next, so the two are checked apart.
		EndLevel ();
		Assert.Equal (message, Text ("Message"));
		Assert.Equal (next, Shown ("BotonNext"));
		Assert.Equal (finish2, PlayerPrefs.GetInt ("Finish2"));
	}

	[Theory]
	[InlineData (0, 45, "D")]
	[InlineData (1, 45, "C")]
	[InlineData (2, 45, "B")]
	[InlineData (4, 45, "A")]
	[InlineData (5, 45, "D")]
	[InlineData (0, -1, "F")]
	public void ARaceRanksByKnockoutsWithinTheTimeLimit (int ko, int limit, string rank) {
		// With a 45-second limit the rank follows knockouts: 0 gives D, 1 C, 2 B, 4 A, and 5 falls
		// back to D. A limit of -1 fails with F and stores no unlock.
		Load ("Escenario0");
		game.konumRiot = ko;
		game.limTime = limit;
		EndLevel ();
		Assert.Equal (rank, game.finalRank);
		Assert.Equal (rank == "F" ? 0 : 1, PlayerPrefs.GetInt ("Finish1"));
	}

	[Fact]
	public void ARaceSucceedsUpToExactlyTheTimeLimit () {
		Load ("Escenario0");
		EndLevel ();
		// Changing the limit after the end and running a frame re-evaluates the result, so equal
		// to the finish time succeeds and one second less fails.
		game.limTime = game.finishTime;
		Frames (1);
		Assert.Equal ("Test Succeded! ", Text ("Message"));
		Assert.True (Shown ("BotonNext"));
		game.limTime = game.finishTime - 1;
		Frames (1);
		Assert.Equal ("Test Failed!", Text ("Message"));
		Assert.False (Shown ("BotonNext"));
	}

	// The protester made on the frame before the goal first updates once the race has Ended, with no exit.
	[Fact]
	public void ARaceEndsOnTheFrameAfterAProtesterIsMade () {
		Load ("Escenario0");
		// Together with Load's frame these are eleven frames, the count after which Job04 finds a
		// spawned protester.
		Frames (10, 1f);
		Enter (player.transform, "Finish");
		Frames (1);
		Assert.Equal (GameControll.GameState.Ended, game.estado);
		Assert.Equal ("Test Succeded! ", Text ("Message"));
	}

	[Fact]
	public void RecordsAreKeptUnlessBeaten () {
		// The low records are stored before Load because the base constructor clears PlayerPrefs
		// and Load keeps them. A finish after three seconds cannot beat a record of 1.
		PlayerPrefs.SetInt ("High Score1", 1);
		PlayerPrefs.SetInt ("High Score2", 1);
		Load ("Escenario0");
		Frames (3, 1f);
		EndLevel ();
		Assert.Equal (1, PlayerPrefs.GetInt ("High Score1"));
		Load ("Escenario2");
		Frames (3, 1f);
		EndLevel ();
		Assert.Equal ((1, 1), (PlayerPrefs.GetInt ("High Score2"), game.recordTimeM));
	}

	// The levels are found in another order than their numbers.
	[Fact]
	public void TheNextLevelFollowsAndTheLastMapsToItself () {
		// The first two level objects swap names in the scene from the constructor, without a
		// reload, and one frame then starts the level stored in Nivel.
		GameObject first = GameObject.Find ("Escenario0");
		GameObject.Find ("Escenario1").name = "Escenario0";
		first.name = "Escenario1";
		PlayerPrefs.SetString ("Nivel", "Escenario0");
		Frames (1);
		// Both 1 and 2 give Escenario2, so the last level maps to itself.
		Assert.Equal ("Escenario2", game.EvaluarNextLevel (1));
		Assert.Equal ("Escenario2", game.EvaluarNextLevel (2));
		game.NextLevel ();
		Assert.Equal ("Escenario1", PlayerPrefs.GetString ("Nivel"));
	}

	// A MainCamera-tagged rig may hold its camera on a child.
	[Fact]
	public void ALevelStartsWithACameraOnAChildOfAMainCameraRig () {
		// The tagged rig has no camera of its own; only its child "Lente" does.
		new GameObject ("Lente").AddComponent<Camera> ().transform.parent = new GameObject ("Rig") { tag = "MainCamera" }.transform;
		PlayerPrefs.SetString ("Nivel", "Escenario0");
		Frames (1);
		Assert.Equal ((GameControll.GameState.Running, "Escenario0"), (game.estado, game.nivelAct));
	}

	[Fact]
	public void TheMenuShowsUnlockedLevelsUnlessTheConfigToggleIsOn () {
		// Unlocking the race makes the menu show the buttons of the first two levels only.
		PlayerPrefs.SetInt ("Finish1", 1);
		Load ();
		MainUI ui = Object.FindObjectOfType<MainUI> ();
		// With the config toggle on, Return leaves the title shown and opens no menu, and turning
		// it off lets Space open the menu.
		ui.ToogleConfig ();
		Key (KeyCode.Return);
		Assert.True (Shown ("Press"));
		Assert.False (Shown ("Boton0"));
		ui.ToogleConfig ();
		Key (KeyCode.Space);
		Assert.True (Shown ("Boton0") && Shown ("Boton1"));
		Assert.False (Shown ("Boton2"));
	}

	[Theory]
	[InlineData ("Keyboard", "Use Arrows to move and Space to Hit")]
	[InlineData ("Mix", "Use Arrows to move.\n and use the Mouse to point.\n Hit with MouseButton1")]
	[InlineData ("Mobile", "Tap to set Destination. \n Hold to control movement.\n Double tap to hit.")]
	[InlineData ("Joysticks", "Use PAD to move and Push the Button to Hit")]
	public void TheMoveHintSpeaksOfTheControlScheme (string scheme, string hint) {
		// The scheme is read from PlayerPrefs when the level loads, and the Move hint appears in
		// the Message text.
		PlayerPrefs.SetString ("Controll", scheme);
		Load ("Escenario0");
		Assert.Equal (hint, Text ("Message"));
	}

	[Fact]
	public void AProtesterAvoidsPoliceTakesCoverWaitsAndFleesSmoke () {
		Load ("Escenario1");
		IAControll[] m = protesters;
		// With the player placed one unit ahead in z, entering its trigger sends the protester two
		// units the other way.
		player.transform.position = m[0].transform.position + new Vector3 (0, 0, 1);
		Enter (m[0], "Player");
		Frames (1);
		Assert.Equal ((State.Evitando, m[0].transform.position + new Vector3 (0, 0, -2)), (m[0].estado, m[0].agent.destination));
		// A close partner switches avoidance to cover, three units in -x from the second
		// protester.
		m[0].closePartner = true;
		Frames (1);
		Assert.Equal ((State.Covertura, m[1].transform.position + new Vector3 (-3, 0, 0)), (m[0].estado, m[0].agent.destination));
		Enter (m[0], "Player", "OnTriggerExit");
		// Leaving the player and then staying in Finish clears the enemy flag.
		Enter (m[0], "Finish", "OnTriggerStay");
		Assert.False (m[0].closeEnemy);
		Enter (m[1], "Stay");
		Assert.Equal (State.Esperando, m[1].estado);
		// Smoke particles make a protester retreat and set its avoid flag.
		m[2].gameObject.SendMessage ("OnParticleCollision");
		Assert.Equal ((State.Retirada, true), (m[2].estado, m[2]._onAvoid));
	}

	// A band meets at its middle, and attacks once no police is within reach.
	[Fact]
	public void AGroupMeetsAtItsMiddleAndAttacksWithNoPoliceNear () {
		Load ("Escenario1");
		IAControll[] m = protesters;
		m[0].onGroup = true;
		// The leader's band gets the other two protesters, and the player is placed at Finish.
		m[0].band.AddRange (new[] { m[1].transform, m[2].transform });
		player.transform.position = GameObject.Find ("Finish").transform.position;
		Frames (1);
		// The meeting point is the mean of the three positions.
		Vector3 middle = (m[0].transform.position + m[1].transform.position + m[2].transform.position) / 3;
		Assert.Equal ((State.Covertura, middle), (m[0].estado, m[0].agent.destination));
		// Moving the player 5000 units away leaves no police in reach, and the band turns to
		// assault.
		player.transform.position = new Vector3 (5000, 0, 0);
		Frames (1);
		Assert.Equal (State.Asalto, m[0].estado);
	}
}
