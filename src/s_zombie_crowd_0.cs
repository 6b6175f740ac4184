/*
 * Plays the default animation clip at a random speed between 0.8 and 1.2.
 */
using UnityEngine;

public class s_zombie_crowd_0 : MonoBehaviour {
	public Animation anim;

	void Start () {
		float speed = Random.Range(0.8f, 1.2f);
		string clipName = anim.clip.name;
		anim[clipName].speed = speed;
	}
}
