/*
 * Moves this object once, at start, to the bottom-left or bottom-right screen corner of
 * alignCamera, five units in front of the camera. Left wins when both flags are set.
 */
using UnityEngine;

public class AlignToCamera : MonoBehaviour {
	public Camera alignCamera;
	public bool leftAlign, rightAlign;
	
	// Use this for initialization
	void Start() {
		if (leftAlign) {
			Vector3 pos = alignCamera.ScreenToWorldPoint(new Vector3(0, 0, 5));
			transform.position = pos;
		} else if (rightAlign) {
			Vector3 pos = alignCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 5));
			Debug.Log("right pos " + pos);
			transform.position = pos;
		}
	}
	
	// Update is called once per frame
	void Update() {
	
	}
}
