// The start: does the engine's part (loads the scene, runs the frames) and plays a level as a player would,
// printing what the screen shows.
using static System.Console;
using UnityEngine;

Escena.Iniciar ();
Engine.Frame ();
Mostrar ("Title");

Engine.Press (KeyCode.Return);
Engine.Frame ();
Engine.Release (KeyCode.Return);
Engine.Frame ();
Mostrar ("Menu");

MainUI ui = Object.FindObjectOfType<MainUI> ();
ui.BotonClickPreRunning (0);
ui.BotonClickPreRunning (0);
Engine.Frame ();
Mostrar ("Mission");

Escena.Jugar ();
Frames (150);
Mostrar ("Playing");

GameControll game = Object.FindObjectOfType<GameControll> ();
if (game.tipoScoreNivel == GameControll.LevelType.Race) {
	game._player.SendMessage ("OnTriggerEnter", GameObject.Find ("Finish").GetComponent<Collider> ());
} else {
	foreach (IAControll manifestante in Object.FindObjectsOfType<IAControll> ()) {
		manifestante.gameObject.SendMessage ("OnTriggerEnter", GameObject.Find ("Exit").GetComponent<Collider> ());
		Frames (25);
	}
}
Frames (5);
Mostrar ("End");

if (GameObject.Find ("BotonNext")) {
	game.NextLevel ();
	Frames (2);
	Mostrar ("Next level");
	Escena.Jugar ();
	Engine.Frame ();
	Mostrar ("Next level, playing");
}

static void Frames (int n) {
	for (int i = 0; i < n; i++) Engine.Frame ();
}

static void Mostrar (string titulo) {
	WriteLine ("== " + titulo + ": " + Escena.Pantalla ());
}
