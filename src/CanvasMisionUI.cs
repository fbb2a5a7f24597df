using UnityEngine;

/// <summary>
/// The mission information that GameControll shows once a level is picked.
/// </summary>
public class CanvasMisionUI : MonoBehaviour {

	public void DesactivarUI(bool state){

		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (state);
		}
	}

}
