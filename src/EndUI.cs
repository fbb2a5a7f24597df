/*
 * Shows the end-of-level panel. Start finds the GameController object and hides every child here.
 * Each frame, once GameControll's state is Ended, Update calls EvaluaMessage to fill in the texts
 * and then ActivarUI to show the panel. EvaluaMessage picks the message and stat lines from the
 * level type (Riot, Race or Mision) and sets the BotonNext child from the outcome. It also stores
 * Finish2 when a Riot level is won.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EndUI : MonoBehaviour {

	private GameControll _gameControll;
	private GameObject _game;

	private string misionText;
	public bool[] botonNivel;


		// Use this for initialization
	void Start () {
			  _game = GameObject.Find("GameController");
			  // Hides every child, including the stats groups and BotonNext, so nothing of the
			  // panel shows until the level ends.
			  DesactivarUI (false);

	}
	// Update is called once per frame
	void Update () {
		_gameControll = _game.GetComponent<GameControll> ();
	
		// While the state stays Ended this runs every frame, so the texts are rewritten and the
		// panel is shown again on each frame, not just once.
		if(_gameControll.estado == GameControll.GameState.Ended){
				EvaluaMessage ();
				ActivarUI (true);

		} 
	}

	void EvaluaMessage(){

		// Riot and Race hide BotonNext first and show it only on success; Mision leaves it as it
		// was until its own branch decides.
		GameObject botonNext = transform.FindChild ("BotonNext").gameObject;

		if (_gameControll.tipoScoreNivel == GameControll.LevelType.Riot) {
			
						
						botonNext.active = false;
						
						int _scoreP = _gameControll.scorePlayer;
						int _koRiot = _gameControll.konumRiot;
						int _scoreRiot = _gameControll.scoreRiot;

						// With dispersed 3, KO 2 and assaults 6, 6 > 5 gives this message.
						if (_scoreRiot > (_scoreP + _koRiot)) {
				
								misionText = "Uncontrolled disturbances!";

						} else if (_scoreRiot > _scoreP) {
				
								// Reached when assaults beat dispersed alone but not dispersed
								// plus KO. For example, with dispersed 3, KO 2 and assaults 4: 4
								// is not above 5, but 4 is above 3.
								misionText = "Manifestation out of control!";

						} else if (_scoreP < _koRiot) {
				
								// Assaults no longer beat dispersed, but KO do. For example,
								// dispersed 2, KO 3 and assaults 1 end up here.
								misionText = "Bad Police Action!";

						} else if ((_scoreP + _koRiot) >= _scoreRiot) {
				
								// Once the three tests above fail, this one always holds, so it is
								// the only Riot outcome that stores Finish2 and shows BotonNext.
								misionText = "Dissolved Manifestation!";
								PlayerPrefs.SetInt ("Finish2", 1);
								botonNext.active = true;

						}

						transform.Find ("Message").GetComponent<Text> ().text = misionText;

						Transform _Score = transform.Find ("Riot");
				
						_Score.transform.Find ("Repelidos").GetComponent<Text> ().text = "Citizens dissolved  ............ " + _gameControll.scorePlayer;
						_Score.transform.Find ("KO").GetComponent<Text> ().text = "Citizens KO ........................... " + _gameControll.konumRiot;
						_Score.transform.Find ("Asalto").GetComponent<Text> ().text = "Citizens in Assault ....... " + _gameControll.scoreRiot;
						// The total is dispersed minus assaults and leaves KO out; for example, 3
						// dispersed and 6 assaults give -3.
						_Score.transform.Find ("Total").GetComponent<Text> ().text = "Total Score ........................ " + (_gameControll.scorePlayer - _gameControll.scoreRiot);


				
		}

		else if (_gameControll.tipoScoreNivel == GameControll.LevelType.Race) {
			
						botonNext.active = false;
			
						int endTime = _gameControll.finishTime;
			
						// The limit is inclusive: a finish time of 45 with limTime 45 still
						// passes.
						if (endTime <= _gameControll.limTime) {
				
								misionText = "Test Succeded! ";
				
								botonNext.SetActive (true);
				
								if (transform.FindChild ("BotonNext").gameObject) {
					
								transform.FindChild ("BotonNext").gameObject.SetActive (true);
					
								} 

						} else {
								misionText = "Test Failed!"; 

								botonNext.SetActive (false);
				
						}
			
						transform.Find ("Message").GetComponent<Text> ().text = misionText;

						Transform _Race = transform.Find ("Race");

						_Race.transform.Find ("TiempoAct").GetComponent<Text> ().text = "End Time ................................... " + endTime;
						_Race.transform.Find ("Citizens").GetComponent<Text> ().text = "Dissolved citizens ................ " + _gameControll.konumRiot;
						// Read from PlayerPrefs rather than from GameControll, after
						// EvaluarRecordTime has already stored any Race finish that beat it.
						_Race.transform.Find ("Record").GetComponent<Text> ().text = "Record ..................................... " + PlayerPrefs.GetInt ("High Score1");
						_Race.transform.Find ("Score").GetComponent<Text> ().text = "Your Tank is: .......................... " + _gameControll.finalRank;
				
		}
		else if (_gameControll.tipoScoreNivel == GameControll.LevelType.Mision) {
			
						int endTime = _gameControll.finishTime;
			
						if (endTime <= _gameControll.limTimeM) {
				
								misionText = "Dissolved Bands! Has restored the ORDER";
				
								botonNext.active = true;

						} else {
				
								misionText = "You took too long. \n They recorded you!";

								botonNext.active = false;
						}

					transform.Find ("Message").GetComponent<Text> ().text = misionText;
			
					Transform _Mision = transform.Find ("Mision");
			
					_Mision.transform.Find ("Repelidos").GetComponent<Text> ().text = "Citizens dissolved  ........................ " + _gameControll.scorePlayer;
					_Mision.transform.Find ("KO").GetComponent<Text> ().text = "Citizens KO ..................................... " + _gameControll.konumRiot;
					_Mision.transform.Find ("Time").GetComponent<Text> ().text = "End Time ......................................... " + endTime;
					
					
					_Mision.transform.Find ("Record").GetComponent<Text> ().text = "Your Record is: ............................. " + _gameControll.recordTimeM;
			
				}


	}

	/// <summary>
	/// Sets every child to the given flag, whatever its name; Start uses it to hide the whole
	/// panel.
	/// </summary>
	public void DesactivarUI(bool state){
				
				int c = transform.childCount;
				for (int i = 0; i < c; i++) {
						
						transform.GetChild (i).gameObject.active = state;
				}
		}

	/// <summary>
	/// A child is switched only if it is the stats group named after the current level type, or is
	/// none of Riot, Race, Mision and BotonNext. The other stats groups and BotonNext keep their
	/// state, so BotonNext stays as EvaluaMessage left it.
	/// </summary>
	public void ActivarUI(bool state){
		
				int c = transform.childCount;
				Cursor.visible = true;	
				for (int i = 0; i < c; i++) {
			
						if ((_gameControll.tipoScoreNivel == GameControll.LevelType.Riot) && transform.GetChild (i).gameObject.name == "Riot") {
				
								transform.GetChild (i).gameObject.active = state;
						} else if (_gameControll.tipoScoreNivel == GameControll.LevelType.Race && transform.GetChild (i).gameObject.name == "Race") {
								
								transform.GetChild (i).gameObject.active = state;
						} else if (_gameControll.tipoScoreNivel == GameControll.LevelType.Mision && transform.GetChild (i).gameObject.name == "Mision") {
				
								transform.GetChild (i).gameObject.active = state;
						} else if (transform.GetChild (i).gameObject.name != "Riot" &&
								           transform.GetChild (i).gameObject.name != "Race" &&
										   transform.GetChild (i).gameObject.name != "Mision" &&
								           transform.GetChild (i).gameObject.name != "BotonNext") {
				
								transform.GetChild (i).gameObject.active = state;
						}
						
				}
		}
			
}
