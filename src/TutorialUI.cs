/*
 * Shows tutorial lessons on the scene whose level name is Escenario0, with one child panel for
 * each lesson. Each frame, Update rebuilds the lesson messages for the current control type, which
 * also hides every panel. It then reactivates the move lesson and the lesson that matches the
 * player's bonus, until each has been acknowledged. EvaluarInput marks lessons done when Return,
 * Escape or Space is held, and the ini flags then keep those lessons hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialUI : MonoBehaviour {
	GameObject[] lessons;
	GameControll game;
	PlayerControl _player;
	public bool iniMove = false,iniShotgun=false,iniGrenade=false;
	string tagScene = "Escenario0", tagShotgun = "Shotgun", tagGrenade = "Granada", tagMove= "Move";
	public bool tutorial = true;

	/// <summary>
	/// Fills lessons by child index, so lessons must already be sized to childCount. Children not
	/// named Move, Granada or Shotgun get no text, and a control type that matches none of the four
	/// branches leaves the text as it was.
	/// </summary>
	void DefinirMensajes()
	{
		for(int i =0 ; i < transform.childCount;i++)
		{
			lessons[i] = transform.GetChild(i).gameObject;
			if(lessons[i].name == tagMove)
			{
					if(game.tipoControll == GameControll.ControllType.Joysticks)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Use PAD to move and Push the Button to Hit";
					}
					else if(game.tipoControll == GameControll.ControllType.Mixto)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Use Arrows to move.\n and use the Mouse to point.\n Hit with MouseButton1";
					}
					else if (game.tipoControll == GameControll.ControllType.KeyBoard)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Use Arrows to move and Space to Hit";
					}
					else if (game.tipoControll == GameControll.ControllType.Mobile)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Tap to set Destination. \n Hold to control movement.\n Double tap to hit.";
					}
			}
			else if(lessons[i].name == tagGrenade)
			{
					if(game.tipoControll == GameControll.ControllType.Joysticks)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Use a smoke grenade to scare protesters away!";
					}
					else if(game.tipoControll == GameControll.ControllType.Mixto)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Press Space or MouseButton2 to use a smoke grenade and scare protesters away!";
					}
					else if (game.tipoControll == GameControll.ControllType.KeyBoard)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Press Space to use a smoke grenade and scare protesters away!";
					}
					else if (game.tipoControll == GameControll.ControllType.Mobile)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Double Tap to use a smoke grenade to scare protesters away!";
					}
			}
			else if(lessons[i].name == tagShotgun)
			{
					if(game.tipoControll == GameControll.ControllType.Joysticks)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Shot plastic bullets to calm the protesters.";
					}
					else if(game.tipoControll == GameControll.ControllType.Mixto)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Press Space or MouseButton2 to shot plastic bullets and calm the protesters.";
					}
					else if (game.tipoControll == GameControll.ControllType.KeyBoard)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Press Space to shot plastic bullets and calm the protesters.";
					}
					else if (game.tipoControll == GameControll.ControllType.Mobile)
					{
					lessons[i].transform.Find("Message").GetComponent<Text>().text = "Double Tap to shot plastic bullets and calm the protesters .";
					}
			}
			// Every child is hidden on every call, so a panel stays visible only if actLesson
			// turns it on again later in the same frame.
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	void Start () {

		game = FindObjectOfType<GameControll>();
		game.returnControll();
		_player = FindObjectOfType<PlayerControl>();
		// Sized before DefinirMensajes runs, since that method writes lessons[i] for each child.
		lessons = new GameObject[transform.childCount];
		DefinirMensajes();
	}
	public void SetActiveTutorial(bool active)
	{
		tutorial = active;
	}
	public void SetActiveMove(bool active)
	{
		iniMove = active;
	}
	public void SetActiveGrenade(bool active)
	{
		iniGrenade = active;
	}
	public void SetActiveShotgun(bool active)
	{
		iniShotgun = active;
	}
	public void DeactLesson(string lesson)
	{
		foreach(GameObject gm in lessons)
		{
			if(gm.name == lesson)
			{
				gm.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Activates every panel with that name only when check is false. Callers pass the matching ini
	/// flag, so acknowledged lessons stay off.
	/// </summary>
	public void actLesson(string lesson,bool check)
	{
		foreach(GameObject gm in lessons)
		{
			if(gm.name == lesson )
			{
				if(!check)
				{
				gm.SetActive(true);
				}
			}
		}
	}
	void Update()
	{
		// returnControll is called before DefinirMensajes, which reads game.tipoControll.
		_player = FindObjectOfType<PlayerControl>();
		game.returnControll();
		DefinirMensajes();
			// The move lesson shows only while the game is Running, but bonus lessons show in any
			// state on the tutorial scene.
			if(tutorial && game.nivelAct == tagScene)
			{
			if(game.estado == GameControll.GameState.Running)
			{
				EvaluarInput();

				if(!iniMove)
				{
					actLesson (tagMove,iniMove);
				}
			}
			// Only one bonus lesson is considered per frame, because bonus holds a single name
			// that is compared against Granada and then Shotgun.
			if(_player.bonus == tagGrenade)
			{
				if(!iniGrenade)
				{
				actLesson (tagGrenade,iniGrenade);
				}
			}
			else if(_player.bonus == tagShotgun)
			{
				if(!iniShotgun)
				{
				actLesson (tagShotgun,iniShotgun);
				}
			}
		}
		

	}
	/// <summary>
	/// Example: with bonus Granada and Space held, the grenade lesson and the move lesson are both
	/// dismissed in the same call, because the final key check runs whatever the bonus is.
	/// </summary>
	private void EvaluarInput()
	{
		if(_player.bonus == tagGrenade)
		{
			if(!iniGrenade)
			{
				if(Input.GetKey(KeyCode.Return)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Space))
				{
					iniGrenade = true;
					DeactLesson(tagGrenade);
				}
			}
		}
		if(_player.bonus == tagShotgun)
		{
			if(!iniShotgun)
			{
				if(Input.GetKey(KeyCode.Return)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Space))
				{
					iniShotgun = true;
					DeactLesson(tagShotgun);
				}
			}
		}
		if(Input.GetKey(KeyCode.Return)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Space))
			{
				DeactLesson(tagMove);
				iniMove = true;
			}
	}
}
