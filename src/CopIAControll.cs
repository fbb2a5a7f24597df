using UnityEngine;

/// <summary>
/// A police unit: _vision while its Vision sees a protester, _action while it acts on one.
/// </summary>
public class CopIAControll : MonoBehaviour {

	public bool _vision;
	public bool _action;

}
