/*
 * While an Enemy-tagged collider stays inside this trigger, it is passed to the parent's
 * PlayerControl as the enemy target and that object's action flag is set.
 */
using UnityEngine;

public class SensorAccionPlayer : MonoBehaviour {
	
	public PlayerControl _player;
	public GameObject target;
	
	void Start(){
	}
	void Update() {
		_player = transform.parent.GetComponent<PlayerControl>();

	
	}
	public void OnTriggerStay(Collider other) {
		if (other.transform.tag == "Enemy") 
		{
			target = other.transform.gameObject;
			_player._enemyTarget = target;
			_player._action = true;
		}
	}
	public void OnTriggerExit(Collider other) {
	}
}
