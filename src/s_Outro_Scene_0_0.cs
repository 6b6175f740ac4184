/*
 * FinishEvent swaps outro scene 0 for scene 1; CanSkip sets s_Common.isStoryNow to 2.
 */
using UnityEngine;

public class s_Outro_Scene_0_0 : MonoBehaviour {
	public void FinishEvent() {
		s_Outro.instance.scenes[0].SetActive(false);
		s_Outro.instance.scenes[1].SetActive(true);
	}
	
	public void CanSkip() {
		s_Common.isStoryNow = 2;
	}
}
