/*
 * FinishEvent hides intro scene 2 and shows scene 3 through s_Intro.instance.
 */
using UnityEngine;

public class s_Intro_Scene_0_2 : MonoBehaviour {
	public void FinishEvent() {
		s_Intro.instance.scenes[2].SetActive(false);
		s_Intro.instance.scenes[3].SetActive(true);
	}
}
