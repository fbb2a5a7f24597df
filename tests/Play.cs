using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: no two tests run at once.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from the example's scene freshly loaded, with PlayerPrefs cleared.
public abstract class Play {

	protected Play () {
		Escena.Iniciar ();
	}

	protected static GameControll game { get { return Object.FindObjectOfType<GameControll> (); } }
	protected static GameObject player { get { return GameObject.Find ("Player"); } }
	protected static IAControll[] protesters { get { return Object.FindObjectsOfType<IAControll> (); } }

	// Loads the scene again (keeping PlayerPrefs), straight into a level when one is named, and runs a frame.
	protected static void Load (string level = null) {
		if (level != null) PlayerPrefs.SetString ("Nivel", level);
		Engine.Load (Escena.Nombre);
		Frames (1);
	}

	protected static void Frames (int n, float seconds = 0.02f) {
		for (int i = 0; i < n; i++) Engine.Frame (seconds);
	}

	protected static void Key (KeyCode key) {
		Engine.Press (key);
		Frames (1);
		Engine.Release (key);
		Frames (1);
	}

	// Delivers a trigger, as the physics engine would.
	protected static void Enter (Component who, string where, string message = "OnTriggerEnter") {
		who.gameObject.SendMessage (message, GameObject.Find (where).GetComponent<Collider> ());
	}

	protected static void Hit (Component who, GameObject by, string message = "OnCollisionEnter") {
		who.gameObject.SendMessage (message, new Collision { transform = by.transform });
	}

	protected static void EndLevel () {
		if (game.tipoScoreNivel == GameControll.LevelType.Race) Enter (player.transform, "Finish");
		else foreach (IAControll protester in protesters) Enter (protester, "Exit");
		Frames (2);
	}

	protected static bool Shown (string name) { return GameObject.Find (name) != null; }
	protected static string Text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }
}
