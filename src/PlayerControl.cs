using UnityEngine;

/// <summary>
/// The player's state that the other scripts read: first-person mode, the protester in reach, the goal
/// reached and the bonus held.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public bool _camFP;
	public GameObject _enemyTarget;
	public bool _action;
	public bool _goal;
	public string bonus;

	void OnTriggerEnter(Collider other) {

		if (other.transform.tag == "Finish") _goal = true;
		if (other.transform.tag == "Bonus") bonus = other.transform.name;
	}

}
