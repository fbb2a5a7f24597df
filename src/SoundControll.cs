/*
 * Drives the background music and a global mute setting from the GameControll state on the same
 * object. Start restores the saved choice from PlayerPrefs key SoundState, where 0 means on and 1
 * means off. Update pauses or resumes the music for the current game state and keeps every
 * AudioSource silent while sound is off. SetSoundON and SetSoundOFF change the button animation,
 * the flag and the stored key together, so a toggle carries over to later runs.
 */
using UnityEngine;

public class SoundControll : MonoBehaviour {

	public AudioSource _mainAudio;
	public AudioClip _mainClip;
	public GameControll _game;

	public bool WebGL = true;
	
	public int position = 0;
	public int samplerate = 44100;
	public float frequency = 440;

	
	// Use this for initialization
	void Start () {
		_mainAudio = GetComponent<AudioSource>();
		Debug.Log ("CLip Sonido :" + _mainAudio.clip.name);

		// With no saved key, _soundButton is not looked up here, the music is not started here,
		// and _soundEnabled keeps its inspector value.
		if (PlayerPrefs.HasKey ("SoundState"))
		{

			_soundButton = GameObject.Find ("Sound");
			_mainAudio.Play();
			if (PlayerPrefs.GetInt ("SoundState")==0)
			{
			SetSoundON ();
			}
			else if (PlayerPrefs.GetInt ("SoundState")==1)
			{
			SetSoundOFF ();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		_mainAudio = GetComponent<AudioSource>();
		_game = GetComponent<GameControll>();
		if (!_soundEnabled)
		{
			MuteAllSounds ();
		}
		if (_game.estado == GameControll.GameState.Main)
		{
			_mainAudio.Pause();
		}
		else if (_game.estado == GameControll.GameState.Running)
		{
			if (_soundEnabled)
			{
				_mainAudio.UnPause ();
			}
		}
		else if (_game.estado == GameControll.GameState.Pause)
		{
			if (_mainAudio.isPlaying)
			{
				_mainAudio.Pause ();
			}
		}
	}
	
	
	public GameObject _soundButton;
	
	public bool _soundEnabled;
	public void SetSoundOFF()
	{
		_soundButton.GetComponent<Animator>().Play ("SoundButtonOFF");
		_soundEnabled = false;

		_mainAudio.Pause ();
		MuteAllSounds ();
		PlayerPrefs.SetInt ("SoundState", 1);
	}
	
	public void SetSoundON()
	{
		_soundButton.GetComponent<Animator>().Play ("SoundButtonON");
		_soundEnabled = true;
		_mainAudio.Play ();
		UnMuteAllSounds ();
		PlayerPrefs.SetInt ("SoundState", 0);
	}
	
	public void ToggleSoundEnabled()
	{
		if(_soundEnabled)
		{
			SetSoundOFF();
		}
		else
		{
			SetSoundON();
		}
	}
	public void MuteAllSounds()
	{
		AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
		foreach (AudioSource audi in allAudio )
		{
			audi.volume = 0;
		}
	}
	public void UnMuteAllSounds()
	{
		AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
		foreach (AudioSource audi in allAudio )
		{
			// Every source gets 0.08, then sources on Enemy-tagged objects are raised to 0.3.
			audi.volume = 0.08f;
			if(audi.GetComponent<Transform>().tag == "Enemy")
			{
				audi.volume = 0.3f;
			}
		}
	}
	

}
