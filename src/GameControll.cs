/*
 * Runs the level flow and scoring as a state machine over GameState. Start seeds PlayerPrefs
 * defaults, collects cameras and Nivel-tagged levels, and picks a random level. If PlayerPrefs
 * 'Nivel' names a level, left there by resetLevel or NextLevel before a scene reload, Start opens
 * it directly. Each frame Update recounts live enemies, rebuilds the camera list and sets the
 * level type, then acts on the state. Start waits for a MainUI button; Running advances the clock,
 * respawns enemies and scores through EvaluarPuntuacion and RevisarPuntuacion; Pause stops time.
 * Reaching Ended freezes time and leaves the counters that EndUI reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class GameControll : MonoBehaviour {

				/// <summary>
				/// Next comes from PlayerPrefs 'Next' after NextLevel reloads the scene, and Update
				/// turns it into Running on the next frame.
				/// </summary>
				public enum GameState{Start,Running,Ended,Main,Pause,Next};
				/// <summary>
				/// Set by ActivarTipoNivel from the active level's name: Escenario0 gives Race,
				/// Escenario1 gives Riot, Escenario2 gives Mision.
				/// </summary>
				public enum LevelType{Race,Riot,Mision};
				/// <summary>
				/// returnControll maps PlayerPrefs 'Controll' strings onto this; Joysticks is the
				/// one value tested here, where it toggles Controles.
				/// </summary>
				public enum ControllType{KeyBoard,Mobile,Mixto,Joysticks};


				[System.Serializable]
				public struct ManifType
				{
						public GameObject prefab;
				}

				[System.Serializable]
				public struct BonusType
				{
						public GameObject prefab;
						public string name;
						public int usos;
						
				}

				public GameObject[] cameras;
				public Camera[] _cameras;

				//Tipo de objeto a instanciar;
				public ManifType[] prefab;
				/// <summary>
				/// Holds the prefab chosen last in CrearManifestantes.
				/// </summary>
				private GameObject _prefab;

				//Contadores
				public int scorePlayer;
				public int scoreRiot;
		
				public int numRiotMax;
				/// <summary>
				/// Overwritten every frame by EvaluarEnemigosMuertos with the number of Enemy
				/// objects that are not dead, escaped or at goal; reaching 0 ends Riot and Mision
				/// levels.
				/// </summary>
				public int actnumRiot;
				public int konumRiot;
				public int heridosnumRiot;
				public int numIniManif=1;
				/// <summary>
				/// Seconds of Running play, raised by one each time the whole-second part of
				/// Time.time changes.
				/// </summary>
				public int time;
				public int timeMin;
				public string strMin;
				public int timeSec;
				/// <summary>
				/// Accumulates deltaTime while Running and returns to 0 after each respawn check.
				/// </summary>
				public float respawnSec;
				public string strSec;
				/// <summary>
				/// Value of time at the last once-per-second update; the Race rank is also tested
				/// against it.
				/// </summary>
				public int lasttime;
				public int agrePolicial=2;
				public int agreManifestantes;

				public GameObject _player;
				private string _fpcam="FPCamera";

				//enum
				public GameState estado;
				public LevelType tipoScoreNivel;
				public ControllType tipoControll;

				public Texture titleSprite;
				public int _titleX=300;
				public int _titleY=100;

				//private
				private int lastactnumRiot;
				private int lastkonumRiot;
				private int lastscoreRiot;

				/// <summary>
				/// Stays true until the start camera has been shown, or until a stored level skips
				/// the start screen; while it is true, Update forces state Start.
				/// </summary>
				private bool IniJuego = true;

				public Rect screen;
				public int camIndex;

				public Transform _posManif;
				public bool _fpcamAct;
				public float secToRespawn=10f;

				public Transform PosIni;
				public Camera _StartcamCam;
				private int _startcamInd;
				private int _fpcamInd;
				private int _mainCamInd;

				private float _X;
				private float _Y;

				//Imagenes/Textos
				public Sprite level0Sprite;
				public Sprite level1Sprite;
				public Sprite level2Sprite;
				public Sprite exitSprite;

				public string _Startcam="StartCamera";

				public string nivelAct=string.Empty;
				public int limTime=45;
				public int limTimeM=40;

				public MainUI _BotonStart;

				public int limitScoreRiot=5;

				private GameObject[] niveles;
				private AudioSource soundMusic;

				public GameObject Controles;
				public GameObject[] Joysticks;
				public CrossPlatformInputManager.VirtualAxis _axisControl;

				public int recordTime;
				public int recordTimeM;
				public int finishTime;
				/// <summary>
				/// Whole-second part of Time.time on the previous Running frame, used to detect a
				/// new second.
				/// </summary>
				public int _lastTime;

				public string finalRank;

				/// <summary>
				/// Inspector toggle; Update runs ResetUserData once and clears it.
				/// </summary>
				public bool resetUserData;
			

				// Use this for initialization
				void Start () {
				
					Cursor.visible=true;

					// A read of 0 means unset or reset. Seeding 1000 gives EvaluarRecordTime,
					// which stores only smaller times, a value to beat.
					if (PlayerPrefs.GetInt ("High Score1") == 0) {
						    PlayerPrefs.SetInt ("High Score1", 1000);
					}

					if (PlayerPrefs.GetInt ("High Score2") == 0) {
							PlayerPrefs.SetInt ("High Score2", 1000);
					}
						
					// Set by NextLevel just before reloading. It is cleared here, so a later plain
					// reload starts normally.
					if (PlayerPrefs.GetInt("Next") == 1 ) {

						IniJuego=false;
						estado=GameState.Next;

						PlayerPrefs.SetInt("Next",0);
					
					
					}
						
				
						// cameras and _cameras share indices; an entry with no Camera on itself or
						// its children stays null.
						cameras = GameObject.FindGameObjectsWithTag ("MainCamera");
						_cameras = new Camera[cameras.Length];

						for (int j=0; j<cameras.Length; j++) {
				
								if (cameras [j].transform.GetComponent<Camera> ()) {
					
										_cameras [j] = cameras [j].transform.GetComponent<Camera> ();
										
								} else if (cameras [j].transform.GetComponentInChildren<Camera> ()) {
					
										_cameras [j] = cameras [j].transform.GetComponentInChildren<Camera> ();
								}
						}
						

						// If no camera is named MainCamera or FPCamera, the matching index keeps
						// its default of 0.
						for (int j=0; j<cameras.Length; j++) {
				
								if (_cameras [j].transform.name == "MainCamera") {
					
					  					_mainCamInd = j;
					
										
								}
								if (_cameras [j].transform.name == _fpcam) {
								
					 					_fpcamInd = j;
								} 
						}

						recordTime = PlayerPrefs.GetInt ("High Score1");
						recordTimeM = PlayerPrefs.GetInt ("High Score2");

		

				
					
						niveles= GameObject.FindGameObjectsWithTag ("Nivel");
				
						if (PlayerPrefs.GetInt ("Finish0") == 0) {
								PlayerPrefs.SetInt ("Finish0", 1);
				
						}
				
						if (PlayerPrefs.GetInt ("Finish1") == 0) {
					
								PlayerPrefs.SetInt ("Finish1", 0);
							
						}
				
						if (PlayerPrefs.GetInt ("Finish2") == 0) {
					
								PlayerPrefs.SetInt ("Finish2", 0);
				
						}
					
							
						// A random level is shown first; a stored level name below overrides it.
						DefinirNivelRandom ();
				
						// A stored name reopens that level straight into play, and the key is
						// cleared afterwards so it is used once.
						if (PlayerPrefs.GetString ("Nivel") != string.Empty) {
				
								nivelAct = PlayerPrefs.GetString ("Nivel");

								ActivarNivel (nivelAct);
								IniJuego = false;

								IniciarMainCamera ();

								// Next is kept so Update can still run its Next handling.
								if(estado!=GameState.Next) estado = GameState.Running;

								PosIni = GameObject.Find ("StartPointPlayer").transform;
								_player.transform.position = PosIni.position;
					
								PlayerPrefs.SetString ("Nivel", string.Empty);

						}
						// Starts full; the first Update replaces it with a real count from
						// EvaluarEnemigosMuertos.
						actnumRiot = numRiotMax;

				}

				/// <summary>
				/// Enables only the camera at index and disables the rest; the index refers to
				/// _cameras as last rebuilt.
				/// </summary>
				void SelectCamera(int index){

						for (int i=0; i<cameras.Length; i++) {
			
								if (i == index) {
									
								
										_cameras [i].enabled = true;
			
								} else {
			
					 					_cameras [i].enabled = false;

								}

						}

				}
	
				// Update is called once per frame
				void Update () {

						if (resetUserData) {

								ResetUserData();
								resetUserData=false;
						}

						// Entered after a NextLevel reload: switches to the level camera, shows
						// the mission panel and starts running without the start screen.
						if (estado == GameState.Next) {
								IniciarMainCamera ();
								IniJuego = false;
								Time.timeScale = 1f;
								estado = GameState.Running;
								InformacionMision();
						}

						EvaluarEnemigosMuertos ();


						// Rebuilt every frame, because FindGameObjectsWithTag returns only active
						// objects and IniciarMainCamera activates the level's Cameras object
						// later.
						cameras = GameObject.FindGameObjectsWithTag ("MainCamera");
						_cameras = new Camera[cameras.Length];
						
						for (int j=0; j<cameras.Length; j++) {
								
								if (cameras [j].transform.GetComponent<Camera> ()) {
										
										_cameras [j] = cameras [j].transform.GetComponent<Camera> ();
										
								} else if (cameras [j].transform.GetComponentInChildren<Camera> ()) {
										
										_cameras [j] = cameras [j].transform.GetComponentInChildren<Camera> ();
								}
						}
						
						_player = GameObject.Find ("Player");

						// Sets nivelAct and tipoScoreNivel from the active Nivel object every
						// frame.
						checkNivel ();

						if(IniJuego) estado = GameState.Start;

				
						if (estado == GameState.Start) {

								Time.timeScale=1f;

								if (IniJuego) {
										ActivarCamStart (_StartcamCam);
										IniJuego = false;
								} 

								if(tipoControll == ControllType.Joysticks){

												Controles.SetActive(false);
								}

								_BotonStart = GameObject.Find ("CanvasMainUI").transform.GetComponent<MainUI> ();

								// Any MainUI.botones entry above 1 moves the player to
								// StartPointPlayer and hands over to the level camera. This block
								// leaves the state unchanged; setRunning applies the same test to
								// switch to Running.
								for (int i = 0; i < _BotonStart.botones.Length; i++) {
					
										if (_BotonStart.botones [i] > 1) {
						
												
												PosIni = GameObject.Find ("StartPointPlayer").transform;

												if (GameObject.FindGameObjectWithTag ("Respawn")) {
												
														_posManif	= GameObject.FindGameObjectWithTag ("Respawn").transform;
												}

												_player.transform.position = PosIni.position;
						
												DesactivarCamStart (_StartcamCam);
												IniciarMainCamera ();
												InformacionMision ();
						
										}
								}

						
								}


						if (estado == GameState.Ended && tipoControll == ControllType.Joysticks) { 

									Controles.SetActive(false);

						}

						if (estado == GameState.Running) {

								if(tipoControll == ControllType.Joysticks){
						
										Controles.SetActive(true);
						
								}			
				
								Time.timeScale=1f;

								screen = Camera.main.pixelRect;

								// Adds one when the whole second changes; for example, Time.time
								// going from 3.98 to 4.01 adds 1.
								if (_lastTime != (int)Time.time) {
				
										time += 1;
										
									
								}

								_lastTime=(int)Time.time; 

								respawnSec+=Time.deltaTime;

								DesactivarCamStart (_StartcamCam);

								// Tab cycles camIndex and wraps around; with 3 cameras it goes 0,
								// 1, 2, 0.
								if (Input.GetKeyDown (KeyCode.Tab)) {
				
										if (camIndex == cameras.Length - 1) {
												camIndex = 0;
										} else {
												camIndex++;
										}
				
										SelectCamera (camIndex);
				}
				
		
								EvaluarPuntuacion ();

				
				// Runs once for each new value of time.
				if(lasttime!=time){
										
										// timeSec wraps from 59 to 0 by itself, while timeMin is
										// recomputed from the total; for example, time 125 gives
										// timeMin 2.
										if(timeSec<59) timeSec++; else timeSec = 0;

					
							
						timeMin = time/ 60;		

				 // Checked at most once a second. After secToRespawn seconds, one enemy spawns at
				 // RespawnPoint if fewer than numRiotMax are alive. respawnSec resets even when
				 // none spawns, and the +1 holds only until the next frame's recount.
				 if (respawnSec >= secToRespawn && estado != GameState.Ended) {
				 
					 if (GameObject.Find ("RespawnPoint") && (actnumRiot < numRiotMax)) {
												CrearManifestantes (1, GameObject.Find ("RespawnPoint").transform.position);
					 
										}

										respawnSec = 0f;
										actnumRiot += 1;
				}


								
								lasttime = time;
								
								// Pads to two digits; for example, 7 becomes "07".
								if (timeSec < 10) {
										
								
										strSec = "0" + (timeSec).ToString ();
								} else {
										strSec = timeSec.ToString ();
								}
										
										if (timeMin < 10) {
									
											strMin = "0" + (timeMin).ToString ();
								} else {
										strMin = timeMin.ToString ();
								}

				 }
						

								// Selects the FP camera once when _camFP turns true; _fpcamAct
								// stops it being re-selected every frame, and clearing it allows
								// the next switch.
								if (_player.GetComponent<PlayerControl>()._camFP) {

										if (!_fpcamAct) {
						
												SelectCamera (_fpcamInd);
												_fpcamAct = true;
										}
								} else {
										_fpcamAct = false;										
										
								}
				}

					if (estado == GameControll.GameState.Pause) {

							Time.timeScale=0f;

							Controles.SetActive(false);

				}
				}

				/// <summary>
				/// Counts Enemy-tagged objects still in play. Every such object needs an IAControll
				/// component.
				/// </summary>
				void EvaluarEnemigosMuertos(){
		
		
		GameObject[] _manifestantes = GameObject.FindGameObjectsWithTag ("Enemy");
		
		int _numRiot=0;
		
		foreach (GameObject guy in _manifestantes) {
			
			if (!guy.GetComponent<IAControll> ().dead && !guy.GetComponent<IAControll> ().scaped && !guy.GetComponent<IAControll> ().goal) {
				
				
				_numRiot++;
			}
			
		}

			actnumRiot=_numRiot;
	}

				void InformacionMision(){

									//mostrar información de Misión...

									GameObject _mainUI=GameObject.Find ("CanvasMainUI");
									// Hides the main menu and shows the mission panel.
									_mainUI.GetComponent<MainUI>().DesactivarUI (false);
									
									GameObject _canvasMisionUI=GameObject.Find ("CanvasMision");
									_canvasMisionUI.GetComponent<CanvasMisionUI> ().DesactivarUI (true);

				}

				/// <summary>
				/// An unknown or empty string leaves tipoControll unchanged.
				/// </summary>
				public void returnControll(){

						if(PlayerPrefs.GetString("Controll") == "Keyboard") tipoControll = ControllType.KeyBoard;
						if(PlayerPrefs.GetString("Controll") == "Mix") tipoControll = ControllType.Mixto;
						if(PlayerPrefs.GetString("Controll") == "Mobile") tipoControll = ControllType.Mobile;
						if(PlayerPrefs.GetString("Controll") == "Joysticks") tipoControll = ControllType.Joysticks;

				}
			
			void EvaluarPuntuacion(){

						if (tipoScoreNivel == LevelType.Riot) {
									// RevisarPuntuacion runs before the end check and again once
									// the state is Ended, so the second call takes its Ended
									// branch.
									RevisarPuntuacion();
									if(actnumRiot==0){
									
										lastkonumRiot=konumRiot;
										finishTime=time;		
										estado=GameState.Ended;	
										RevisarPuntuacion();
										Cursor.visible=true; 
										Time.timeScale = 0f;
									}

								// These snapshots are what the next frame's RevisarPuntuacion
								// compares against.
								lastactnumRiot=actnumRiot;
								lastkonumRiot=konumRiot;
								lastscoreRiot=scoreRiot;
			
													
								}

							// Race ends when the player's _goal is set; the rank and record are
							// computed before the state becomes Ended.
							if (tipoScoreNivel == LevelType.Race && _player.GetComponent<PlayerControl> ()._goal == true) {

									Time.timeScale=0f;

									lastkonumRiot=konumRiot;
									finishTime = time;
									RevisarPuntuacion();

									estado=GameState.Ended;	

							}

							if(tipoScoreNivel == LevelType.Mision){

										lastactnumRiot=actnumRiot;
										lastkonumRiot=konumRiot;
								  		RevisarPuntuacion();
										// Mision ends when no enemies remain, and finishTime is
										// then compared with limTimeM by EndUI.
										if(actnumRiot==0){

												finishTime = time;		
												estado=GameState.Ended;	
												RevisarPuntuacion();

												Cursor.visible=true; 
												Time.timeScale = 0f;
								


										}
						}

		}

				/// <summary>
				/// Activates the level whose name equals i and deactivates every other one; if none
				/// matches, all are hidden.
				/// </summary>
				void ActivarNivel(string i){

						for(int j=0; j<niveles.Length; j++){

						  	
								if(niveles[j].name==i){

									niveles[j].SetActive(true);

								} else {

									niveles[j].SetActive(false);

							}

						}
				}

				void DefinirNivelRandom(){

					// The int overload's upper bound is exclusive, so i runs from 0 to Length-1.
					int i = Random.Range(0,niveles.Length);

					for(int j=0; j<niveles.Length; j++){
							
							if(j==i){							
								niveles[j].SetActive(true);
							
							} else {
								
								niveles[j].SetActive(false);
							
							}

					}
				}


				void CrearManifestantes(int numGen, Vector3 _pos){

						for (int i =0; i<numGen; i++) {
				
							int _count=Random.Range(0,prefab.Length);
				
							_prefab = prefab[_count].prefab;
				
							// New enemies are parented to the Respawn-tagged object.
							Instantiate (_prefab, _pos, Quaternion.identity, GameObject.FindGameObjectWithTag ("Respawn").transform);
						}
				}
				
				/// <summary>
				/// Stores the current level name, so the reloaded scene's Start reopens it straight
				/// into play.
				/// </summary>
				public void resetLevel(){

					estado = GameState.Running;
					PlayerPrefs.SetString("Nivel", nivelAct);
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		
				}

				public void checkNivel(){
			
					// Takes the name of an active Nivel object; ActivarNivel and
					// DefinirNivelRandom leave at most one level active.
					nivelAct=GameObject.FindGameObjectWithTag("Nivel").transform.name;
					ActivarTipoNivel();

				}
				
				void RevisarPuntuacion(){
			
						if (tipoScoreNivel == LevelType.Riot) {

							if(estado==GameState.Ended){
				
									Controles.SetActive(false);

									// Finish2 is stored when twice the dispersed minus KO and
									// twice the assaults reaches limitScoreRiot. For example,
									// dispersed 6, KO 1 and assaults 1 give 12-3=9, which is at
									// least 5.
									if((scorePlayer*2-(konumRiot+scoreRiot*2))>=limitScoreRiot ) PlayerPrefs.SetInt("Finish2",1); 
								
								

								} else {

									// Aggression counters change only on frames where the alive
									// count differs from the last snapshot.
									if(actnumRiot!=lastactnumRiot){

											if(scoreRiot!=lastscoreRiot){

													agrePolicial+= 1;

											} else {

													if(lastkonumRiot<=scoreRiot){

													agrePolicial+=1;

												} 

													else if(actnumRiot>6 ){
						
														agreManifestantes++;
					
													}
											}

											// Integer halving; for example, 5 becomes 2.
											agreManifestantes=agreManifestantes/2;
										
										}

								
								}
							
							} 
						
				else if (tipoScoreNivel == LevelType.Race) {
			
										// Within the limit, the rank comes from KO count: 0 gives
										// D, 1 gives C, 2 or 3 give B, 4 gives A, and more than 4
										// stays D. Beyond the limit the rank is F.
										if(lasttime<=limTime){
										
												string _myRank="D";
											if(konumRiot>0 && konumRiot<2) _myRank="C";
											else if(konumRiot>=2 && konumRiot<4) _myRank="B";
											else if(konumRiot==4 ) _myRank="A";
										

											finalRank=_myRank;
												PlayerPrefs.SetInt("Finish1",1);
										
										} else {

											finalRank="F";
										}

										// The record check runs whether or not the time limit was
										// met.
										EvaluarRecordTime();
								
				
						} else if (tipoScoreNivel == LevelType.Mision) {
			
								if(estado==GameState.Ended){
									
											Controles.SetActive(false);
											
											EvaluarRecordTime();

										
							} else {
								
								if(actnumRiot!=lastactnumRiot){
									
									if(scoreRiot!=lastscoreRiot){
										
										agrePolicial++;

									} else {

										if(lastkonumRiot!=scoreRiot) agreManifestantes++;	
										else { 

											if(actnumRiot>6) agreManifestantes++; 
											else if(agrePolicial>0 && actnumRiot<(numRiotMax/3)) agrePolicial--;

										}
								}
							}
						}
					}
		}

				/// <summary>
				/// Needs _BotonStart, which Update assigns while in the Start state.
				/// </summary>
				public void setEstadoPause(){

					estado=GameState.Pause;
					_BotonStart.preexit=true;
				}

				public void setEstadoRunning(){
						estado=GameState.Running;
				}

				public void setRunning(){
						
						
						for (int i = 0; i < _BotonStart.botones.Length; i++) {
								
								if (_BotonStart.botones [i] > 1) {
									estado=GameState.Running;
									
								}
						}
						



				}

				/// <summary>
				/// Reloads without storing 'Nivel', so unless it is already set, Start picks a
				/// random level and shows the start screen again.
				/// </summary>
				public void ResetGame(){

						estado = GameState.Running;
						SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				}

				void IniciarMainCamera(){

						GameObject _nivel = GameObject.FindGameObjectWithTag ("Nivel");					
						// Activates the level's Cameras object first, so its cameras are found by
						// FindObjectsOfType, which skips inactive objects.
						_nivel.transform.Find ("Cameras").gameObject.SetActive (true);

						Camera[] _cams = Object.FindObjectsOfType<Camera> ();
						
						foreach (Camera _cam in _cams) {
								
								if (_cam.transform.name == "MainCamera") {
										_cam.enabled = true;
								} else {
										_cam.enabled = false;
								}
						}

				}

				void CheckMainCam(){
				
					Camera[] _cams = Object.FindObjectsOfType<Camera>();

										
										foreach(Camera _cam in _cams){

											if(_cam.transform.name=="MainCamera"){
						
												// Takes the sibling index of the MainCamera-named
												// camera within its parent.
												camIndex=_cam.transform.GetSiblingIndex();
					
											}
						}
				}

				void ActivarTipoNivel(){

					// Any other name leaves tipoScoreNivel unchanged.
					if(nivelAct == "Escenario0") tipoScoreNivel=LevelType.Race;
						else if(nivelAct == "Escenario1") tipoScoreNivel=LevelType.Riot;
						else if(nivelAct == "Escenario2") tipoScoreNivel=LevelType.Mision;
				}

				void EvaluarRecordTime(){

						if(tipoScoreNivel==LevelType.Race){
							
							// Race compares against recordTime as loaded in Start and updates only
							// PlayerPrefs; Mision also updates recordTimeM, which EndUI shows.
							if(finishTime<recordTime){
								PlayerPrefs.SetInt("High Score1",finishTime);
							}
						}

						else if(tipoScoreNivel==LevelType.Mision){
							
									if(finishTime<recordTimeM){

											recordTimeM=finishTime;
										PlayerPrefs.SetInt("High Score2",finishTime);
									}
						}
			
			
		}

		/// <summary>
		/// Enables only the given start camera and calls Initialize on its Animation components;
		/// every other active camera is disabled.
		/// </summary>
		public void ActivarCamStart(Camera _startcam){ 

				Camera[] _cams = Object.FindObjectsOfType<Camera> ();

				foreach(Camera _cam in _cams){

					if(_cam==_startcam){
						
						_cam.enabled=true;
						_cam.GetComponents<Animation>().Initialize();
	
					} else {

						_cam.enabled=false;
					}
						}

				}

		
				
				public void DesactivarCamStart(Camera _startcam){
						
						_startcam.gameObject.SetActive (false);
						
				}

		/// <summary>
		/// Zeroing the High Score keys makes the next Start reseed them with 1000. An empty
		/// 'Controll' leaves returnControll with nothing to match, and Finish0 is not touched.
		/// </summary>
		public void ResetUserData(){

			PlayerPrefs.SetInt ("High Score1", 0);
			PlayerPrefs.SetInt ("High Score2", 0);
			PlayerPrefs.SetInt ("Finish1", 0);
			PlayerPrefs.SetInt ("Finish2", 0);
			PlayerPrefs.SetInt ("Next",0);
			PlayerPrefs.SetString ("Nivel", string.Empty);
			PlayerPrefs.SetString ("Controll", string.Empty);

		}

		/// <summary>
		/// Returns the next level's name, or the same name for the last level. For example, with 3
		/// levels, 1 gives Escenario2 and 2 stays Escenario2.
		/// </summary>
		public string EvaluarNextLevel(int nLevel){

			string _nextLevel="Escenario" + nLevel;

			if(nLevel < (niveles.Length-1) ) {
					_nextLevel="Escenario" + (nLevel+1); 
					return _nextLevel;
			
			} else {

					return _nextLevel;
			}
		}

		public void NextLevel(){

			GameObject _nivel = GameObject.FindGameObjectWithTag("Nivel");

			for(int i=0;i<niveles.Length;i++){
				
				if(niveles[i]==_nivel){ 
					
											// The number is parsed from the level's name, so the
											// name must be "Escenario" followed by an integer;
											// 'Next' and 'Nivel' then carry the choice through the
											// reload into Start.
											nivelAct=EvaluarNextLevel(int.Parse(_nivel.name.Replace("Escenario", "")));
											
											PlayerPrefs.SetInt("Next",1);
											PlayerPrefs.SetString("Nivel", nivelAct);	
											
											SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				
							}
						}

		}



}
