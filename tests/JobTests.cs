/*
 * Plays the example's scene through its jobs, one fact per job, using the helpers of the Play base
 * class. Load reloads the scene, either at the title or straight into a named level. Frames
 * advances the engine by fixed steps, Key presses and releases a key one frame apart, and Enter
 * and Hit send trigger and collision messages by hand. Each fact then checks the scene,
 * PlayerPrefs and GameControll fields. The base constructor clears PlayerPrefs, but Load keeps
 * them, so a fact can carry saved state across a reload.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameControll.GameState;

// One test a job of ../shared/JOBS.md, played through the example's scene.
public class JobTests : Play {

	[Fact]
	public void Job01_TitleOpensTheMenuAndExitGoesBackThenQuits () {
		// With no level named, the scene opens on the title, and the cleared PlayerPrefs leave
		// only the first level button unlocked.
		Load ();
		Assert.True (Shown ("Press"));
		Key (KeyCode.Return);
		// Return on the title raises the logo, which shows as the SubirMT animator state, and
		// opens the menu.
		Assert.Equal ("SubirMT", GameObject.Find ("MainLogo").GetComponent<Animator> ().state);
		Assert.False (Shown ("Press"));
		Assert.True (Shown ("Boton0") && Shown ("ControlButton"));
		Assert.False (Shown ("Boton1") || Shown ("Boton2"));
		MainUI ui = Object.FindObjectOfType<MainUI> ();
		// A level button is armed first so the test can check that exit clears the press counts as
		// well as the menu.
		ui.BotonClickPreRunning (1);
		ui.setExit ();
		// Two frames let the exit reach the logo animator and the menu objects before they are
		// checked.
		Frames (2);
		Assert.Equal ("BajarMT", GameObject.Find ("MainLogo").GetComponent<Animator> ().state);
		Assert.True (Shown ("Press"));
		Assert.False (Shown ("Boton0") || Shown ("ControlButton"));
		Assert.All (ui.botones, count => Assert.Equal (0, count));
		// A second exit, made from the title rather than the menu, quits the engine.
		ui.setExit ();
		Frames (1);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Job02_ALevelButtonPressedTwiceStartsThePickedLevel () {
		Load ();
		GameObject level = GameObject.FindGameObjectWithTag ("Nivel");
		Assert.Single (GameObject.FindGameObjectsWithTag ("Nivel"));
		// Level objects are named like "Escenario1", so index 9 holds the digit: '1' - '0' = 1,
		// cast to the level type the game reports.
		Assert.Equal ((GameControll.LevelType)(level.name[9] - '0'), game.tipoScoreNivel);
		Key (KeyCode.Return);
		MainUI ui = Object.FindObjectOfType<MainUI> ();
		// Pressing button 1 and then button 0 leaves only button 0 counted, as [1,0,0,0], so
		// picking another button resets the first.
		ui.BotonClickPreRunning (1);
		ui.BotonClickPreRunning (0);
		Assert.Equal (new[] { 1, 0, 0, 0 }, ui.botones);
		Frames (1);
		// A single press only arms the button; the Play prompt stays hidden until the same button
		// is pressed a second time.
		Assert.False (Shown ("Play"));
		ui.BotonClickPreRunning (0);
		Frames (1);
		// The second press places the player on the level's StartPointPlayer child and switches
		// from the start camera to MainCamera.
		Assert.Equal (level.transform.Find ("StartPointPlayer").position, player.transform.position);
		Assert.False (Shown ("StartCamera"));
		Assert.Equal ("MainCamera", Camera.main.name);
		Assert.False (Shown ("Boton0") || Shown ("Mision"));
		Assert.True (Shown ("Play"));
		// The level waits behind the Play prompt until Jugar is called, and only then is Running
		// checked.
		Escena.Jugar ();
		Frames (1);
		Assert.Equal (State.Running, game.estado);
		Assert.False (Shown ("Play"));
	}

	[Fact]
	public void Job03_TheClockCountsSecondsAndManiShowsTheProtestersWhileRunning () {
		Load ("Escenario1");
		// Eight one-second frames on top of Load's 0.02-second frame put the clock at 7 or 8. A
		// one-digit second is padded with "0", so 7 reads "07".
		Frames (8, 1f);
		Assert.InRange (game.time, 7, 8);
		Assert.Equal ("0" + game.time, game.strSec);
		Assert.Equal ("00", game.strMin);
		Assert.Equal ("3", Text ("Mani"));
		// One of the three protesters reaching Exit brings the Mani counter from 3 to 2 after a
		// frame.
		Enter (protesters[0], "Exit");
		Frames (1);
		Assert.Equal ("2", Text ("Mani"));
		game.setEstadoPause ();
		Frames (1);
		Assert.False (Shown ("Mani"));
	}

	[Fact]
	public void Job04_AProtesterIsMadeAtTheRespawnPointWhileBelowTheMaximum () {
		Load ("Escenario1");
		// After eleven one-second frames exactly one spawned protester exists, and it carries the
		// engine's "(Clone)" suffix.
		Frames (11, 1f);
		IAControll made = protesters.Single (m => m.name == "Manifestante(Clone)");
		Assert.Equal ("Manifestantes", made.transform.parent.name);
		Assert.Equal (GameObject.Find ("RespawnPoint").transform.position, made.transform.position);
		// Raising the maximum to 4 lets spawning continue until four protesters are in the scene,
		// counting the three placed in the scene.
		game.numRiotMax = 4;
		Frames (11, 1f);
		Assert.Equal (4, protesters.Length);
	}

	[Fact]
	public void Job05_TabCyclesTheCamerasAndFirstPersonTurnsThePlayerToTheMouse () {
		Load ("Escenario0");
		Assert.Equal ("MainCamera", Camera.main.name);
		// The first-person flag is set directly, and the mouse is placed off the screen centre so
		// the turn can be seen.
		player.GetComponent<PlayerControl> ()._camFP = true;
		Input.mousePosition = new Vector3 (700, 300, 0);
		Frames (3);
		Assert.Equal ("FPCamera", Camera.main.name);
		// This reads the quaternion's y component, not an angle; any value above 0.01 shows the
		// player turned about the vertical axis.
		Assert.True (player.transform.rotation.y > 0.01f);
		// Each Tab press goes through Key, which takes two frames, and the camera flips between
		// the two views.
		Key (KeyCode.Tab);
		Assert.Equal ("MainCamera", Camera.main.name);
		Key (KeyCode.Tab);
		Assert.Equal ("FPCamera", Camera.main.name);
	}

	[Fact]
	public void Job06_ARiotEndsWhenNoProtesterIsLeft () {
		Load ("Escenario1");
		EndLevel ();
		Assert.Equal (State.Ended, game.estado);
		int time = game.time;
		// A hundred one-second frames after the end leave the clock unchanged, which shows it is
		// frozen once Ended.
		Frames (100, 1f);
		Assert.Equal (time, game.time);
		Assert.Equal (1, PlayerPrefs.GetInt ("Finish2"));
		Assert.False (Shown ("Controles"));
		Assert.True (Shown ("Riot") && Shown ("BotonNext"));
		Assert.False (Shown ("Race"));
		Assert.Equal ("Dissolved Manifestation!", Text ("Message"));
		// The 3 is the number of protesters EndLevel sent to Exit.
		Assert.Equal ("Citizens dissolved  ............ 3", Text ("Repelidos"));
	}

	[Fact]
	public void Job07_ARaceEndsAtTheGoal () {
		Load ("Escenario0");
		// Three seconds pass before the goal so that the finish time is above zero and the stored
		// high score can be checked against it.
		Frames (3, 1f);
		EndLevel ();
		Assert.Equal (State.Ended, game.estado);
		// With no knockouts the race still ranks D, as the rank table in RuleTests also shows.
		Assert.Equal ("D", game.finalRank);
		Assert.Equal (1, PlayerPrefs.GetInt ("Finish1"));
		Assert.Equal (game.finishTime, PlayerPrefs.GetInt ("High Score1"));
		Assert.True (Shown ("Race") && Shown ("BotonNext"));
		Assert.Equal ("Test Succeded! ", Text ("Message"));
		Assert.Equal ("Your Tank is: .......................... D", Text ("Score"));
	}

	[Fact]
	public void Job08_AMissionEndsWhenNoProtesterIsLeft () {
		Load ("Escenario2");
		Frames (3, 1f);
		EndLevel ();
		Assert.Equal (State.Ended, game.estado);
		Assert.Equal (game.finishTime, PlayerPrefs.GetInt ("High Score2"));
		// The mission's record field is expected to match the stored High Score2 as well as the
		// finish time.
		Assert.Equal (game.finishTime, game.recordTimeM);
		Assert.True (Shown ("Mision") && Shown ("BotonNext"));
		Assert.Equal ("Dissolved Bands! Has restored the ORDER", Text ("Message"));
	}

	[Fact]
	public void Job09_PauseFreezesTheGameAndRunningResumesIt () {
		Load ("Escenario0");
		// The pause is given a frame to take effect before the clock is read, so the five frames
		// that follow measure only the paused span.
		game.setEstadoPause ();
		Frames (1);
		int time = game.time;
		Frames (5, 1f);
		// At a time scale of 0, five one-second frames leave the clock where it was.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (time, game.time);
		Assert.False (Shown ("Controles"));
		Assert.True (Cursor.visible);
		game.setEstadoRunning ();
		Frames (3, 1f);
		Assert.Equal (1f, Time.timeScale);
		// Three one-second frames after resuming must move the clock past its paused value.
		Assert.True (game.time > time);
	}

	[Fact]
	public void Job10_AfterALevel () {
		Load ("Escenario0");
		EndLevel ();
		// Ending Escenario0 and calling NextLevel loads Escenario1, whose Play prompt is shown
		// while the state is already Running.
		game.NextLevel ();
		Frames (2);
		Assert.Equal ((State.Running, "Escenario1"), (game.estado, game.nivelAct));
		Assert.True (Shown ("Play"));
		Assert.False (Shown ("Press"));
		Escena.Jugar ();
		Frames (1);
		Assert.Equal (State.Running, game.estado);
		Assert.False (Shown ("Play"));
		// Resetting the level reloads it without the Play prompt, unlike NextLevel.
		game.resetLevel ();
		Frames (2);
		Assert.Equal ((State.Running, "Escenario1"), (game.estado, game.nivelAct));
		Assert.False (Shown ("Play"));
		game.ResetGame ();
		Frames (2);
		Assert.Equal (State.Start, game.estado);
		Assert.True (Shown ("Press"));
		// The reset-user-data flag takes effect after one frame, clearing the race's unlock and
		// its high score.
		game.resetUserData = true;
		Frames (1);
		Assert.Equal (0, PlayerPrefs.GetInt ("Finish1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("High Score1"));
	}

	[Fact]
	public void Job11_TheStoredControlSchemeSetsTheControls () {
		Load ();
		// The scheme is chosen from the menu, and the on-screen controls stay hidden until a level
		// is running.
		Object.FindObjectOfType<MainUI> ().setControll ("Joysticks");
		Frames (2);
		Assert.Equal (GameControll.ControllType.Joysticks, game.tipoControll);
		Assert.False (Shown ("Controles"));
		// Two presses of button 0 start the first level, as in Job02.
		Object.FindObjectOfType<MainUI> ().BotonClickPreRunning (0);
		Object.FindObjectOfType<MainUI> ().BotonClickPreRunning (0);
		Frames (1);
		Escena.Jugar ();
		Frames (1);
		Assert.True (Shown ("Controles"));
	}

	[Fact]
	public void Job12_TutorialHintsShowUntilDismissed () {
		Load ("Escenario0");
		Assert.True (Shown ("Move"));
		// A Granada pickup sets the bonus and shows its hint next to the Move hint.
		Enter (player.transform, "Granada");
		Frames (1);
		Assert.Equal ("Granada", player.GetComponent<PlayerControl> ().bonus);
		Assert.True (Shown ("Granada"));
		// One Return dismisses every hint shown.
		Key (KeyCode.Return);
		Frames (2);
		Assert.False (Shown ("Move"));
		// The hint is read through its canvas rather than with Shown, so the check proves it still
		// exists but is inactive.
		Assert.False (GameObject.Find ("CanvasTutorial").transform.Find ("Granada").gameObject.activeSelf);
	}

	[Fact]
	public void Job13_TheSoundToggleIsAppliedAndStored () {
		Load ("Escenario1");
		SoundControll sound = Object.FindObjectOfType<SoundControll> ();
		AudioSource music = sound.GetComponent<AudioSource> ();
		// With PlayerPrefs cleared, the first toggle turns sound on. Music plays at 0.08,
		// protesters' sources play at 0.3, and SoundState 0 is stored.
		sound.ToggleSoundEnabled ();
		Assert.Equal ("SoundButtonON", GameObject.Find ("Sound").GetComponent<Animator> ().state);
		Assert.Equal ((true, 0.08f, 0.3f), (music.isPlaying, music.volume, protesters[0].GetComponent<AudioSource> ().volume));
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundState"));
		// Pausing stops the music and running starts it again, each after one frame.
		game.setEstadoPause ();
		Frames (1);
		Assert.False (music.isPlaying);
		game.setEstadoRunning ();
		Frames (1);
		Assert.True (music.isPlaying);
		sound.ToggleSoundEnabled ();
		Assert.Equal ((false, 0f), (music.isPlaying, music.volume));
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundState"));
		// Load keeps PlayerPrefs, so the stored off state comes back on reload and silences every
		// audio source in the new scene.
		Load ();
		Assert.Equal ("SoundButtonOFF", GameObject.Find ("Sound").GetComponent<Animator> ().state);
		Assert.All (Object.FindObjectsOfType<AudioSource> (), source => Assert.Equal (0f, source.volume));
	}

	[Fact]
	public void Job14_ProtestersAssaultRetreatAndAreCounted () {
		Load ("Escenario1");
		IAControll[] m = protesters;
		Vector3 finish = GameObject.Find ("Finish").transform.position, exit = GameObject.Find ("Exit").transform.position;
		// A fresh protester assaults the Finish point, and the NavMesh agent's destination holds
		// that point.
		Assert.Equal (IAControll.EnemyState.Asalto, m[0].estado);
		Assert.Equal (finish, m[0].agent.destination);
		// Dropping health to 1 makes the protester retreat toward Exit within two frames.
		m[0].actHealth = 1;
		Frames (2);
		Assert.Equal (IAControll.EnemyState.Retirada, m[0].estado);
		Assert.Equal (exit, m[0].agent.destination);
		Enter (m[1], "Exit");
		// Reaching Exit counts a dispersal at once, with no frame needed. Reaching Finish counts
		// an assault and removes the protester after a frame.
		Assert.Equal (1, game.scorePlayer);
		Enter (m[2], "Finish");
		Frames (1);
		Assert.Equal (1, game.scoreRiot);
		// The comparison uses the engine's equality, which treats the removed object as null.
		Assert.True (m[2] == null);
	}

	[Fact]
	public void Job15_BulletsWoundAndKnockOutAProtester () {
		Load ("Escenario1");
		IAControll m = protesters[0];
		Material colour = m.GetComponent<MeshRenderer> ().material;
		// Colour tracks health: green when unhurt, yellow after one bullet, magenta after three.
		Assert.Equal (Color.green, colour.color);
		Hit (m, Escena.bala);
		Frames (1);
		Assert.True (m.GetComponent<AudioSource> ().isPlaying && m.GetComponentInChildren<ParticleSystem> ().isPlaying);
		// One bullet takes health to 3 and counts one wounded protester.
		Assert.Equal ((3, 1), (m.actHealth, game.heridosnumRiot));
		Assert.Equal (Color.yellow, colour.color);
		Hit (m, Escena.bala);
		Hit (m, Escena.bala);
		Frames (1);
		Assert.Equal (Color.magenta, colour.color);
		// Further hits on the same protester leave the wounded count at 1.
		Assert.Equal (1, game.heridosnumRiot);
		Hit (m, Escena.bala);
		// The fourth hit knocks the protester out. Three frames let the Muerte animation start,
		// the agent stop and the colliders go.
		Frames (3);
		Assert.Equal ("Muerte", m.GetComponentInChildren<Animator> ().state);
		Assert.Equal ((1, true, 0f), (game.konumRiot, m.dead, m.agent.speed));
		Assert.Empty (m.gameObject.GetComponentsInChildren<Collider> ());
	}

	[Fact]
	public void Job16_PoliceSenseProtesters () {
		Load ("Escenario1");
		Collider protester = protesters[0].GetComponent<Collider> ();
		CopIAControll cop = Object.FindObjectOfType<CopIAControll> ();
		// The cop's Vision and Sensor children get their trigger messages directly, which stands
		// in for physics overlap.
		GameObject.Find ("Vision").SendMessage ("OnTriggerEnter", protester);
		Assert.True (cop._vision);
		GameObject.Find ("Vision").SendMessage ("OnTriggerExit", protester);
		Assert.False (cop._vision);
		cop._action = true;
		// The protester is the receiver of this exit message and the Policia collider is its
		// argument, yet the flag that clears is the cop's _action.
		Enter (protester, "Policia", "OnTriggerExit");
		Assert.False (cop._action);
		// A protester staying in the sensor becomes the player's target and sets the player
		// acting.
		GameObject.Find ("Sensor").SendMessage ("OnTriggerStay", protester);
		Assert.Equal (protester.gameObject, player.GetComponent<PlayerControl> ()._enemyTarget);
		Assert.True (player.GetComponent<PlayerControl> ()._action);
	}

	[Fact]
	public void Job17_TheFollowCameraStaysBehindThePlayer () {
		Load ("Escenario0");
		player.transform.position = new Vector3 (3, 0, 7);
		Frames (1);
		Transform camera = GameObject.Find ("MainCamera").transform;
		// With the player at (3,0,7), the camera sits at (3,10,4), an offset of (0,10,-3).
		Assert.Equal (new Vector3 (3, 10, 4), camera.position);
		Vector3 forward = camera.rotation * new Vector3 (0, 0, 1);
		// A y/z slope near -10/3 means the camera looks down along that offset at the player.
		Assert.InRange (forward.y / forward.z, -3.34f, -3.33f);
	}

	[Fact]
	public void Job18_GrenadesSmokeAndBulletsExpire () {
		Load ("Escenario0");
		GameObject grenade = Object.Instantiate (Escena.granada, Vector3.zero, Quaternion.identity, null);
		GameObject bullet = Object.Instantiate (Escena.bala, Vector3.zero, Quaternion.identity, null);
		Frames (1);
		// Landing on the floor starts the grenade's smoke and enables its capsule collider, while
		// leaving the player turns the bullet's collider off.
		Hit (grenade.transform, GameObject.Find ("Suelo"));
		Hit (grenade.transform, player, "OnCollisionExit");
		Hit (bullet.transform, player, "OnCollisionExit");
		Assert.True (grenade.GetComponent<ParticleSystem> ().isPlaying && grenade.GetComponent<CapsuleCollider> ().enabled);
		Assert.False (bullet.GetComponent<SphereCollider> ().enabled);
		// The bullet is gone within four seconds, and the smoke lasts past four but stops by
		// seventeen.
		Frames (4, 1f);
		Assert.True (bullet == null);
		Assert.True (grenade.GetComponent<ParticleSystem> ().isPlaying);
		Frames (13, 1f);
		Assert.False (grenade.GetComponent<ParticleSystem> ().isPlaying);
	}

	[Fact]
	public void Job19_ThePlatformMovesBetweenItsBounds () {
		Load ();
		Transform platform = GameObject.Find ("Plataforma").transform;
		// Seventy steps of 0.1 seconds sample seven seconds of height, one value per step.
		var heights = Enumerable.Range (0, 70).Select (i => { Frames (1, 0.1f); return platform.position.y; }).ToList ();
		int top = heights.IndexOf (heights.Max ());
		Assert.InRange (heights[top], 3f, 3.2f);
		// After the peak near 3.1, the platform must come down to about 0.4, so both bounds are
		// reached within the span.
		Assert.InRange (heights.Skip (top).Min (), 0.3f, 0.5f);
	}
}
