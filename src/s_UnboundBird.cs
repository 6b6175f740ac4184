/*
 * Runs a cat-only match on start and destroys itself from OnFinishAnimation.
 */
using UnityEngine;

public class s_UnboundBird : MonoBehaviour {
	
	void OnFinishAnimation() {
		Destroy(gameObject);
	}

	void Start() {
		s_Game.instance.DoMatchCatsOnly();
	}

}
