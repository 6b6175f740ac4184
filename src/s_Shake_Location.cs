/*
 * Sets and clears s_Game.isShakingNow around a location shake.
 */
using UnityEngine;

public class s_Shake_Location : MonoBehaviour {

	public void StartShake() {
		s_Game.instance.isShakingNow = true;
	}

	public void FinishShake() {
		s_Game.instance.isShakingNow = false;
	}

}
