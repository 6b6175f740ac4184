/*
 * Plays an energy block match on a reactor platform in two animation stages. StartMatchAnimation
 * hides the platform sprite, shows a copy of it on plObj, marks the platform as animating and
 * hides its object. MiddleAnimEvent moves this block onto the copy, takes over its sprite and
 * switches to the reactor animation. FinishAnimEvent leaves the platform as a closed reactor and
 * rebuilds its light, then destroys this block and lowers an EnergyBlocks quest count.
 */
using UnityEngine;

public class s_EnergyBlock : MonoBehaviour {
	
	public Animator anim;
	public SpriteRenderer sprRend;
	public GameObject plObj;

	private SpriteRenderer plSprRend;

	private s_Platform sPl_orig;
	private SpriteRenderer plSprRend_orig;
    
	public void StartMatchAnimation() {
		
		sPl_orig = transform.GetComponentInParent<s_Platform>();
		plSprRend_orig = sPl_orig.sprRend;
		sprRend.sortingOrder = sPl_orig.sObj.sprRend.sortingOrder;
		
		transform.position = sPl_orig.tr.position + new Vector3(-0.016f, 0.137f , 0);
		
		plSprRend_orig.enabled = false;
		
		plSprRend = plObj.GetComponent<SpriteRenderer>();
		plSprRend.sprite = plSprRend_orig.sprite;
		plSprRend.sortingOrder = plSprRend_orig.sortingOrder;
		plObj.transform.position = sPl_orig.tr.position;
		
		sPl_orig.matchAnimation = 2;
		
		sPl_orig.objObj.SetActive(false);
		

        anim.Play("eb_0_match");
		
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_energyblock_match);
	}
	
	public void MiddleAnimEvent() {
		
		transform.position = plObj.transform.position;
		sprRend.sprite = plSprRend.sprite;
		sprRend.sortingOrder = plSprRend.sortingOrder;
		
		plObj.SetActive(false);
		
		anim.Play("reactor_match_0");
		// Evaluates the animator right away, so the new state shows this frame instead of on the
		// next animator update.
		anim.Update(Time.deltaTime);
	}
	
	public void FinishAnimEvent() {
		
		sPl_orig.matchAnimation = 0;
		plSprRend_orig.sprite = sPl_orig.pReactorClosedSprite;

		if (sPl_orig.objLight != null) {
			
			Destroy(sPl_orig.objLight);
			sPl_orig.objLight = Instantiate(sPl_orig.pReactorClosedLightedObj, transform.position, 
									Quaternion.identity);
			
			sPl_orig.objLight.transform.parent = sPl_orig.tr;
			sPl_orig.objLight.name = "light";
			
			sPl_orig.sprLight = sPl_orig.objLight.GetComponent<SpriteRenderer>();
			sPl_orig.sprLight.sortingOrder = sprRend.sortingOrder + 1;
		}
		
		// Clearing kind stops the platform from being treated as its old special kind.
		sPl_orig.kind = 0;
		sPl_orig.objObj.SetActive(false);
		sPl_orig.sprRend.enabled = true;
		
		// Unity only destroys the object at the end of the frame, so the quest update below still
		// runs.
		Destroy(gameObject);

		if (s_LevelOptions.instance.mission == TMission.EnergyBlocks) {	
			s_Player.quest_objects_left--;
			s_Game_GUI.instance.UpdateTask0Value(s_Player.quest_objects_left);
		}
	}
}
