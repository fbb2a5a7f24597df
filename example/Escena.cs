// Stands in for the game's Unity scene: builds, on the stand-in engine, the objects that the scripts look up,
// by their names and tags, with the values that Unity's inspector would set. The start and the tests load it.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Escena {

	public const string Nombre = "Escena";

	// Prefabs, outside the scene: Instantiate copies them in.
	public static GameObject manifestante, bala, granada;

	public static void Iniciar () {
		Engine.AddScene (Nombre, Construir);
		Engine.Boot (Nombre);
	}

	// The mission canvas's play button.
	public static void Jugar () {
		Object.FindObjectOfType<GameControll> ().setRunning ();
		Object.FindObjectOfType<CanvasMisionUI> ().DesactivarUI (false);
	}

	// What the screen shows: the state, the level and every active Text.
	public static string Pantalla () {
		GameControll game = Object.FindObjectOfType<GameControll> ();
		var textos = Object.FindObjectsOfType<Text> ().Where (t => t.isActiveAndEnabled).Select (t => t.text);
		return game.estado + " " + game.nivelAct + "\n  " + string.Join ("\n  ", textos);
	}

	static GameObject Crear (string nombre, Transform padre = null, string tag = "Untagged", float x = 0, float z = 0) {
		var g = new GameObject (nombre) { tag = tag };
		g.transform.parent = padre;
		g.transform.localPosition = new Vector3 (x, 0, z);
		return g;
	}

	// A child whose Text shows its name until a script writes into it.
	static GameObject Texto (string nombre, Transform padre) {
		GameObject g = Crear (nombre, padre);
		g.AddComponent<Text> ().text = nombre;
		return g;
	}

	static void Panel (Transform canvas, string nombre, params string[] textos) {
		Transform panel = Crear (nombre, canvas).transform;
		foreach (string texto in textos) Texto (texto, panel);
	}

	static void Construir () {
		GameObject control = Crear ("GameController", null, "GameController");
		GameControll game = control.AddComponent<GameControll> ();
		control.AddComponent<AudioSource> ().clip = new AudioClip { name = "Musica" };
		SoundControll sonido = control.AddComponent<SoundControll> ();

		Camera camaraInicio = Crear ("StartCamera").AddComponent<Camera> ();
		GameObject controles = Crear ("Controles");

		GameObject canvas = Crear ("CanvasMainUI");
		MainUI ui = canvas.AddComponent<MainUI> ();
		foreach (string hijo in new[] { "Boton0", "Boton1", "Boton2", "ControlButton", "Press", "Mision" }) Texto (hijo, canvas.transform);
		GameObject logo = Crear ("MainLogo");
		logo.AddComponent<Animation> ().enabled = false;	// its intro has played
		logo.AddComponent<Animator> ();
		GameObject botonSonido = Crear ("Sound");
		botonSonido.AddComponent<Animator> ();

		GameObject mision = Crear ("CanvasMision");
		mision.AddComponent<CanvasMisionUI> ();
		Texto ("Mission briefing", mision.transform);
		Texto ("Play", mision.transform);
		mision.GetComponent<CanvasMisionUI> ().DesactivarUI (false);

		Transform fin = Crear ("CanvasEndUI").transform;
		fin.gameObject.AddComponent<EndUI> ();
		Texto ("Message", fin);
		Panel (fin, "Riot", "Repelidos", "KO", "Asalto", "Total");
		Panel (fin, "Race", "TiempoAct", "Citizens", "Record", "Score");
		Panel (fin, "Mision", "Repelidos", "KO", "Time", "Record");
		Texto ("BotonNext", fin);

		GameObject hud = Crear ("HUD");
		hud.AddComponent<Mani> ();
		Texto ("Mani", hud.transform);

		GameObject tutorial = Crear ("CanvasTutorial");
		tutorial.AddComponent<TutorialUI> ();
		foreach (string leccion in new[] { "Move", "Granada", "Shotgun" }) Texto ("Message", Crear (leccion, tutorial.transform).transform);

		// Made before the levels: GameControll keeps FPCamera's index among the MainCamera objects from Start.
		GameObject jugador = Crear ("Player", null, "Player");
		jugador.AddComponent<PlayerControl> ();
		jugador.AddComponent<CapsuleCollider> ();
		GameObject fp = Crear ("FPCamera", jugador.transform, "MainCamera");
		fp.AddComponent<Camera> ();
		fp.AddComponent<FP3Cam> ();
		Crear ("Sensor", jugador.transform).AddComponent<SensorAccionPlayer> ();

		manifestante = Crear ("Manifestante", null, "Enemy");
		manifestante.AddComponent<IAControll> ();
		manifestante.AddComponent<NavMeshAgent> ();
		manifestante.AddComponent<Rigidbody> ();
		manifestante.AddComponent<MeshRenderer> ().material = new Material ();
		manifestante.AddComponent<CapsuleCollider> ();
		manifestante.AddComponent<AudioSource> ();
		GameObject cuerpo = Crear ("Cuerpo", manifestante.transform);
		cuerpo.AddComponent<Animator> ();
		cuerpo.AddComponent<ParticleSystem> ();
		Engine.MakePrefab (manifestante);

		for (int i = 0; i < 3; i++) {
			Transform nivel = Crear ("Escenario" + i, null, "Nivel", 100 * i).transform;
			GameObject camara = Crear ("MainCamera", Crear ("Cameras", nivel).transform, "MainCamera");
			camara.transform.localPosition = new Vector3 (0, 10, -10);
			camara.AddComponent<Camera> ();
			camara.AddComponent<FollowCam> ();
			Crear ("StartPointPlayer", nivel);
			Crear ("RespawnPoint", nivel, "Untagged", 0, 20);
			Transform grupo = Crear ("Manifestantes", nivel, "Respawn").transform;
			Crear ("Finish", nivel, "Finish", 0, 40).AddComponent<SphereCollider> ();
			Crear ("Exit", nivel, "Exit", 20, 0).AddComponent<SphereCollider> ();
			Crear ("Stay", nivel, "Stay", -20, 20).AddComponent<SphereCollider> ();
			Crear ("Granada", nivel, "Bonus", 5, 10).AddComponent<SphereCollider> ();
			Crear ("Shotgun", nivel, "Bonus", -5, 10).AddComponent<SphereCollider> ();
			// The riot and the mission begin with protesters in them.
			for (int j = 0; i > 0 && j < 3; j++)
				Object.Instantiate (manifestante, new Vector3 (100 * i + 5 * j, 0, 20), Quaternion.identity, grupo).name = "Manifestante" + j;
		}

		GameObject policia = Crear ("Policia", null, "ActionEnemy", 5, 5);
		policia.AddComponent<CopIAControll> ();
		policia.AddComponent<SphereCollider> ();
		Crear ("Vision", policia.transform).AddComponent<Vision> ();

		Crear ("Plataforma").AddComponent<Mover> ().speed = 1;
		Crear ("Suelo", null, "Ground");

		bala = Crear ("Bala", null, "Bullet");
		bala.AddComponent<lifetime> ()._lifetime = 3;
		bala.AddComponent<SphereCollider> ();
		Engine.MakePrefab (bala);

		granada = Crear ("Granada");
		granada.AddComponent<killgrenade> ();
		granada.AddComponent<Rigidbody> ();
		granada.AddComponent<ParticleSystem> ();
		granada.AddComponent<CapsuleCollider> ().enabled = false;
		Engine.MakePrefab (granada);

		game._player = jugador;
		game._StartcamCam = camaraInicio;
		game.Controles = controles;
		game._BotonStart = ui;
		game.prefab = new[] { new GameControll.ManifType { prefab = manifestante } };
		game.numRiotMax = 6;
		sonido._soundButton = botonSonido;
	}
}
