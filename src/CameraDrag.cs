/*
 * Pans this object along x with the first touch, moving it opposite the finger's per-frame drag so
 * the view follows the finger.
 */
using UnityEngine;

 
public class CameraDrag : MonoBehaviour {
	public float dragSpeed = 2;
	private Vector3 dragOrigin;
	private Vector3 translate;
	
	
	public float touchModifier = 1;
	
	private bool isSwipe = false;
	private Vector2 startPos;
	private float startTime;

	 

	void Update () {
			if (Input.touchCount == 0) return;

			Touch touch = Input.touches[0];
			switch(touch.phase)
			{
			case TouchPhase.Began:
				isSwipe = true;
				startPos = touch.position;
				startTime = Time.time;
				break;
			case TouchPhase.Moved:
				// A larger touchModifier slows the pan; y and z never change.
				translate = -new Vector3(touch.deltaPosition.x / touchModifier * Time.deltaTime, 0, 0);
				transform.position +=  translate;
				break;
			case TouchPhase.Ended:
				if (isSwipe) {
				}
				break;
			}


	}
}
