/*
 * Plays the extinguisher effect over a burning object. Animation events run in order: StartFxEvent
 * hides the object's sprite and shows particles, BlowOutEvent puts out the fire, StopFxEvent stops
 * the particles, and FinishEvent clears the fire object, destroys this effect and lowers a Fire
 * quest count.
 */
using UnityEngine;

public class s_Extinguisher : MonoBehaviour {
	
	public SpriteRenderer sprRend;
	public Renderer fx0_rend;
	public ParticleSystem fx0;
	public Animator anim;

	public s_Object b_sObj;

	public void StartMatchAnimation(s_Object iObj) {

		b_sObj = iObj;
		// Drawn 500 above the object and its particles one above it, so the extinguisher sits over
		// the effect.
		sprRend.sortingOrder = iObj.sprRend.sortingOrder + 500;
		
		fx0_rend.sortingOrder = iObj.sprRend.sortingOrder + 1;
		
		anim.Play("extinguisher_0_match");

        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_fire_defeat);
    }
	
	public void StartFxEvent() {
		b_sObj.sprRend.enabled = false;
		fx0.gameObject.SetActive(true);
	}
	
	public void BlowOutEvent() {
		b_sObj.StartBlowingOutFire();
	}
	
	public void StopFxEvent() {
		fx0.Stop();
	}
	
	public void FinishEvent() {

	    if (b_sObj != null) {
	        b_sObj.ClearFireObject();
	    }
		
		Destroy(gameObject);

	    if (s_LevelOptions.instance.mission == TMission.Fire) {
			s_Player.quest_objects_left--;
			s_Game_GUI.instance.UpdateTask0Value(s_Player.quest_objects_left);
	    }
	}
}
