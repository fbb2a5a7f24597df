/*
 * Shows GameControll.actnumRiot in the child Text named Mani while the game is Running, and hides
 * that child otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class Mani : MonoBehaviour
{
    GameObject _game;
    void Start()
    {
        _game = GameObject.Find("GameController");
    }

    void Update()
    {
        // GameController is found once in Start and must exist.
        GameControll gameControll = _game.GetComponent<GameControll>();
        if(gameControll.estado==GameControll.GameState.Running)
        {
            this.transform.Find("Mani").gameObject.SetActive(true);
            this.transform.Find("Mani").GetComponent<Text>().text = gameControll.actnumRiot.ToString();
        }
        else
        {
            this.transform.Find("Mani").gameObject.SetActive(false);
        }
    }

}
