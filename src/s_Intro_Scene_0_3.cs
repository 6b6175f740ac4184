/*
 * FinishEvent ends the intro sequence by loading the Map scene.
 */
using UnityEngine;

public class s_Intro_Scene_0_3 : MonoBehaviour {
	public void FinishEvent() {
		s_Loading.ChangeScene("Map");
	}
}
