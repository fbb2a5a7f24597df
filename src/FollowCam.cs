using UnityEngine;

/// <summary>
/// Keeps a fixed height and stays 3 units behind the player on z, aiming at it.
/// </summary>
public class FollowCam : MonoBehaviour {

	GameObject player;

	Vector3 _iniPos;
	
	// Use this for initialization
	void Start () {
	
		// Not read anywhere in this class.
		_iniPos = transform.position;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Looked up by name every frame, so a missing "Player" object throws on the next line.
		player = GameObject.Find("Player");
		FollowPlayer(player);
	
	}

	void FollowPlayer(GameObject _player){

		transform.position = new Vector3(_player.transform.position.x,transform.position.y,_player.transform.position.z - 3);


		transform.LookAt (_player.transform);

	}


}
