/*
 * FinishEvent hides intro scene 1 and shows scene 2 through s_Intro.instance.
 */
using UnityEngine;

public class s_Intro_Scene_0_1 : MonoBehaviour {
	public void FinishEvent() {
		s_Intro.instance.scenes[1].SetActive(false);
		s_Intro.instance.scenes[2].SetActive(true);
	}
}
