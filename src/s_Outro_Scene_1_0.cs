/*
 * Sets the credits return scene to MainMenu before loading the Credits scene.
 */
using UnityEngine;

public class s_Outro_Scene_1_0 : MonoBehaviour {
	public void FinishEvent() {
		s_Credits.backScene = "MainMenu";
		s_Loading.ChangeScene("Credits");
	}
}
