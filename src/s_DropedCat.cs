/*
 * Drops a new cat onto a board cell. CreateCat picks a cell, either a fixed drop position or a
 * free one, then puts itself just behind that cell's object and registers as the platform's
 * newcat. Animation events drive the rest: FinishCreating starts the drop unless the cat is a
 * shadow, MiddleDrop kills the old object, and FinishDroping turns that object into the cat and
 * runs matching. The stage field is 2 once creation has finished and 3 once dropping starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class s_DropedCat : MonoBehaviour {

    private int pX;
    private int pY;
    private int kind;
    private int index;
    private float delay;

    private s_Level sLevel;
    private s_Game sGame;
    private s_Prefabs sPrefabs;

    private Transform tr;
    private Animator anim;

    public GameObject cat;
    public GameObject fx;

    public int stage;
    public TLevelCat info = new TLevelCat(); 

    
    public void CreateCat(TLevelCat lc, float iDelay) {
		
		sLevel = s_Level.instance;
		sGame = s_Game.instance;
		sPrefabs = s_Prefabs.instance;
            
        anim = GetComponent<Animator>();
		
        info = lc;

        // The fixed position is used only when enabled and set; otherwise a free cell is
        // requested, and an X of -1 means none was found.
        if (lc.dropPosition.dropAtPos && lc.dropPosition.x != -1) {
            pX = lc.dropPosition.x;
            pY = lc.dropPosition.y;
        }
        else {
            TPoint dp = sLevel.GetAvailableMapCoordForCat();
            pX = dp.X;
            pY = dp.Y;
        }

        // settings and positioning
        if (pX != -1) {
            		
      
            tr = transform;

            int zorder = sLevel.Map[pX, pY].sObj.sprRend.sortingOrder;
            GetComponent<SpriteRenderer>().sortingOrder = zorder - 1;
            fx.GetComponent<Renderer>().sortingOrder = zorder - 1;

            tr.position = sLevel.Map[pX, pY].sObj.tr.position + new Vector3(0.038f, -0.290f, 0);
            tr.parent = sLevel.Map[pX, pY].tr;

            gameObject.name = "newcat";
            kind = lc.kind;
            // Picks the idle animator prefab for this cat; kind 2 gives index 17.
            index = 15 + kind;
		
            delay = iDelay;
		
            sLevel.Map[pX, pY].newcat = gameObject;
            
            sLevel.Map[pX, pY].sObj.info = info;

            gameObject.SetActive(true);
        }
        else {
            // With no free cell, the cat goes back to the level queue as a single, not-yet-dropped
            // entry and this instance is destroyed. It joins the end of the queue, so the indices
            // GenerateNewCats writes its entries back by stay valid.
            TLevelCat tc = new TLevelCat();
            tc = lc;
            tc.count = 1;
            tc.droped = false;
            sLevel.sLevOpt.levelCats.Add(tc);
   
            Kill();
        }

	}

    private void StartDroping() {

        stage = 3;

        // A very high sorting order keeps the falling cat drawn above the board.
        cat.GetComponent<Renderer>().sortingOrder = 3000;

        if (delay > 0) {
            StartCoroutine(dropAwaiting());
        }
        else {

            anim.Play("Cat_1_drop_drop");
        }

    }

    IEnumerator dropAwaiting() {
        yield return new WaitForSeconds(delay);
        anim.Play("Cat_1_drop_drop");
    }

	public void FinishCreating() {
		stage = 2;
        
        if (!info.shadow) {
            StartDroping();            
        }
	}

    public void MiddleDrop() {

        sLevel.Map[pX, pY].sObj.Kill("simple", 0);
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_cat_drop);
    }

    public void FinishDroping() {

        GameObject tmpObj = sLevel.Map[pX, pY].objObj;
        s_Object tmpSObject = sLevel.Map[pX, pY].sObj;

        tmpSObject.AssignObject(sPrefabs.pObjectsIdleAnimators[index].gameObject);
        tmpSObject.small = false;
        tmpSObject.growing = false;
        
        // The object is switched on after the next fixed update through a coroutine, while
        // matching is requested right away.
        StartCoroutine(ActivateObject(tmpObj));

        sGame.DoMatchObjects(false);
    }
    
    IEnumerator ActivateObject(GameObject iObj) {
        yield return new WaitForFixedUpdate();
        iObj.SetActive(true);
    }

	public void Kill() {
		Destroy(gameObject);
	}

    /// <summary>
    /// Starts the drop only before dropping has begun, so a shadow cat held at stage 2 falls here
    /// and a cat at stage 3 is not restarted.
    /// </summary>
    public void UpdateCat() {

        if (stage <= 2) {
            
            StartDroping();
        }
    }

}
