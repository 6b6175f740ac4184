/*
 * Sets the camera's orthographic size: 5.4 for height/width up to 0.5625, else ratio × 9.6, so
 * 1024x768 gives 7.2.
 */
using UnityEngine;

public class s_ScreenAdaptation : MonoBehaviour {
	void Start () {
		int width = Screen.width;
		int height = Screen.height;
		float ratio = (float)height / (float)width;

		if (ratio <= 0.5625f) { // 10.8/19.2 = 0.5625
			Camera.main.orthographicSize = 5.4f;
		}
		else {
			Camera.main.orthographicSize = ratio * 9.6f;
		}
	}
}
