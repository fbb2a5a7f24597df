/*
 * Turns the parent object toward the mouse in first-person mode. Each FixedUpdate takes the parent
 * as player and, while its PlayerControl._camFP is set, rotates it toward a point 50 units along
 * the main camera's mouse ray.
 */
using UnityEngine;

public class FP3Cam : MonoBehaviour {
	
		private Camera _cam;
		private Rect screen;
		private Quaternion rotTarget;
		public Transform player;
		public float speedSmoothCam=5f;
		
		// Use this for initialization
		void Start () {
				screen=Camera.main.rect;
				_cam = GetComponent<Camera> ();
		}
		
		// Update is called once per frame
		void FixedUpdate () {
				
				player = this.gameObject.transform.parent;
				ViewOrientation ();
		}
		
		void ViewOrientation(){
		
				if (player.GetComponent<PlayerControl> ()._camFP) {

						Ray _mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
						
						rotTarget =Quaternion.LookRotation(_mouseRay.GetPoint(50f)-player.position);
						// The rotation moves Time.deltaTime*speedSmoothCam of the way each step;
						// for example, a 0.02 s step at speed 5 covers 0.1.
						player. rotation = Quaternion.Slerp(player.transform.localRotation,rotTarget,Time.deltaTime*speedSmoothCam);
				}
			
		}


}
