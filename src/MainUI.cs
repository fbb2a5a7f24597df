/*
 * Runs the title and mission menu while GameControll is in Start. A click, Space or Return, unless
 * controllClick is on, raises the logo and shows the unlocked mission buttons. The exit flag
 * either quits from the title screen or, once the menu is open, returns to the title.
 * GameControll's state is read every frame by finding GameController. The object named
 * CanvasMainUI hides itself when the game is Running, and Pause shows the cursor.
 */
using UnityEngine;

/// <summary>
/// Title and mission menu shown in the Start state.
/// </summary>
public class MainUI : MonoBehaviour
{
    GameControll.GameState estado;
    Animation _animation;
    public bool exit = false;
    /// <summary>
    /// True while the title screen shows, false after MainMenuTransition opens the menu. Together
    /// with exit it decides between quitting and going back.
    /// </summary>
    public bool preexit = true;
    public bool _activar = true;

    bool pantIni = true;

    GameObject press;

    /// <summary>
    /// Press counts per button. Pressing the same button again adds one, and pressing another
    /// resets the rest.
    /// </summary>
    public int[] botones = new int[4];

    public int botonpulsado = 0;

	// Use this for initialization
	void Start ()
    {
        // Objects named MainLogo and Press must exist, because later calls use them directly.
        DesactivarBotonesUI(false);
        _animation = GameObject.Find("MainLogo").GetComponent<Animation>();
        press = GameObject.Find("Press");
    }
	
	// Update is called once per frame
	void Update ()
    {
        estado = GameObject.Find("GameController").GetComponent<GameControll>().estado;

        if (estado==GameControll.GameState.Start)
        {

            if (_animation != null && !_animation.isActiveAndEnabled && !preexit)
            {

            }
            else
            {
                // The Press prompt appears once the logo's Animation component is disabled while
                // the title screen is still showing.
                if (GameObject.Find("MainLogo") && GameObject.Find("MainLogo").GetComponent<Animation>() && !GameObject.Find("MainLogo").GetComponent<Animation>().isActiveAndEnabled && preexit)
                {
                    press.SetActive(true);
                }
            }


            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return))
            {
                // controllClick, toggled by ToogleConfig, blocks the transition while it is on.
                if (!exit && !controllClick)
                {
                    MainMenuTransition();
                }
            }

            if (exit && preexit)
            {
                ExitGame();
            }
            else if (exit && !preexit)
            {
                // Goes back to the title: the logo plays BajarMT, the buttons hide, Mision
                // reactivates, and the press counts reset.
                exit = false;
                preexit = true;
                GameObject.Find("MainLogo").GetComponent<Animator>().Play("BajarMT");
                DesactivarBotonesUI(false);
                GameObject.Find("Mision").SetActive(true);
                for (int i = 0; i < botones.Length; i++)
                {
                    botones[i] = 0;
                }
            }




        }
        if (estado == GameControll.GameState.Running && this.transform.name == "CanvasMainUI")
        {
            // Once inactive, this object's Update stops running.
            this.transform.gameObject.SetActive(false);
        }

        if (estado == GameControll.GameState.Pause)
        {
            Cursor.visible = true;
        }
     }

    void MainMenuTransition()
    {
        if (GameObject.Find("MainLogo"))
        {
            GameObject.Find("MainLogo").GetComponent<Animator>().Play("SubirMT");
        }
        press.SetActive(false);
        DesactivarBotonesUI(true);
        preexit = false;
    }

    public void DesactivarUI(bool state)
    {
        int num = this.transform.childCount;

        for (int i = 0; i < num; i++)
        {
            this.transform.GetChild(i).gameObject.active = state;
        }
    }

    public void BotonClickPreRunning(int boton)
    {
        botonpulsado = boton;
        for (int i = 0; i < botones.Length; i++)
        {
            if (i == boton)
            {
                // From {0,0,0,0}, two calls with 2 give {0,0,2,0}. A call with 1 then gives
                // {0,1,0,0}.
                botones[i]++;
            }
            else
            {
                botones[i] = 0;
            }
        }
    }

    public void DesactivarBotonesUI(bool state)
    {
        int num = this.transform.childCount;
        
        for(int i=0;i<num;i++)
        {
            string nombre = this.transform.GetChild(i).transform.name;
            if (state)
            {
                // Child i matches only if it is named "Boton"+i for its own index. Because &&
                // binds before ||, ControlButton is always shown, while mission buttons need a
                // nonzero "Finish"+i in PlayerPrefs.
                if (nombre == "Boton" + i && PlayerPrefs.GetInt("Finish" + i) != 0 || nombre == "ControlButton")
                    this.transform.GetChild(i).gameObject.SetActive(state);
            }
            else if (nombre == "Boton" + i || nombre == "ControlButton")
            {
                this.transform.GetChild(i).gameObject.SetActive(state);
            }
        }
    }

    public void setExit()
    {
        exit = true;
    }

    public void ToogleConfig()
    {
        if (controllClick)
        {
            controllClick = false;
        }
        else
        {
            controllClick = true;
        }
    }
    public bool controllClick;

    /// <summary>
    /// For the config panel's buttons: stores the control scheme ("Keyboard", "Mix", "Mobile" or
    /// "Joysticks") that GameControll.returnControll reads.
    /// </summary>
    public void setControll(string controll)
    {
        PlayerPrefs.SetString("Controll", controll);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
} 
