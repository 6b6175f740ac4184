/*
 * ExplosionEvent stops the particle effect with its children and hides every object in astSprites;
 * FinishEvent swaps intro scene 0 for scene 1; CanSkip sets s_Common.isStoryNow to 2.
 */
using UnityEngine;

public class s_Intro_Scene_0_0 : MonoBehaviour {
	public ParticleSystem fx0;
	public GameObject[] astSprites;

	public void ExplosionEvent() {
		fx0.Stop(true);

		int count = astSprites.Length;
		for (int i = 0; i < count; i ++) {
			astSprites[i].SetActive(false);
		}
	}

	public void FinishEvent() {
		s_Intro.instance.scenes[0].SetActive(false);
		s_Intro.instance.scenes[1].SetActive(true);
	}

	public void CanSkip() {
		s_Common.isStoryNow = 2;
	}
}
