/*
 * Sets the parent's CopIAControll vision flag while an Enemy-tagged collider whose name differs
 * from this object's overlaps the trigger. The flag is cleared when such a collider leaves.
 */
using UnityEngine;

public class Vision : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		if(other.transform.tag == "Enemy" && other.transform.name != transform.name)
		{
			transform.parent.GetComponent<CopIAControll>()._vision = true;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if(other.transform.tag == "Enemy"&& other.transform.name != transform.name)
		{
			transform.parent.GetComponent<CopIAControll>()._vision = true;
		}
	}
	
	void OnTriggerExit(Collider other) {		
		if(other.transform.tag == "Enemy"&& other.transform.name != transform.name)
		{
			transform.parent.GetComponent<CopIAControll>()._vision = false;
		}
		
	}
}
