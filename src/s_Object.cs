/*
 * A MonoBehaviour for one board piece. It holds the piece's grid cell and its type and kind codes,
 * and each frame it drives the idle, pick and grow animations, a timed hint bubble for pieces
 * whose TLevelCat info names a drop event, and what happens when the piece is removed. Init
 * records the platform cell and rest position and must run before Update, because Update moves the
 * piece back toward startPos. AssignObject turns this instance into a copy of a prefab template,
 * and the kill, grow, cat-drop and fire-clearing paths all build on it. Grow paths share
 * s_Game.growEggsCount: each grow that starts adds one, each that ends subtracts one, and when the
 * count reaches zero or below, DoMatchObjects(false) runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class s_Object : MonoBehaviour
{
    	/// <summary>
    	/// objType codes checked by the methods below. Codes 11 to 25 are also tested as bare
    	/// numbers in OnClick and Update.
    	/// </summary>
    	const int O_BIRD 				= 1;
    	const int O_BIRDBUBBLE 			= 2;
    	const int O_BONUS 				= 4;
    	const int O_BUBBLE 				= 5;
    	const int O_BIRD_FRIEND 		= 6;
    	const int O_WALL 				= 7;
    	const int O_AIR 				= 10;

    	/// <summary>
    	/// Zero-based slot of the friend bird in pBirds_Animators. It comes right after the six
    	/// normal bird slots 0..5, which are indexed by kind-1.
    	/// </summary>
    	const int kind_friend 			= 6;

    	/// <summary>
    	/// Bonus kinds, matched against kind when objType is O_BONUS. The same values minus one
    	/// index pBonuses_Animators.
    	/// </summary>
    	const int kind_bomb 			= 1;
    	const int kind_fireworks 		= 2;
    	const int kind_chainlightning 	= 3;
    	const int kind_paintlightning 	= 4;

    	/// <summary>
    	/// Cat kinds used by KillCat, MoveCat and JumpCat. pCats_Animators is indexed by kind-1.
    	/// </summary>
    	const int kind_01sock 			= 1;
    	const int kind_02needle 		= 2;
    	const int kind_03tiger 			= 3;
    	const int kind_04boss 			= 4;
    	const int kind_05seller 		= 5;

    	/// <summary>
    	/// pObjectsIdleAnimators holds the six colours twice: slots 0..5 are reached by kind-1, and
    	/// slots 6..11 by kind-1+6. The second block is used for kind-98 placeholders and for
    	/// painting bounded birds.
    	/// </summary>
    	const int NORMAL_BIRDS_KIND_COUNT 	= 6;
    	/// <summary>
    	/// Scale that small bounded birds and walls shrink-in to in stage 11. Stage 20 starts
    	/// growth from this scale up to 1.
    	/// </summary>
    	const float STICKS_SCALE 			= 0.7f;
    	/// <summary>
    	/// Gates JumpCat through checkJump. jumpStage must already equal 1, so a cat that jumps
    	/// successfully jumps on every second call.
    	/// </summary>
    	const int TIGER_JUMP_DELAY 			= 2;

    	/// <summary>
    	/// Slot in pObjectsIdleAnimators whose controller UpdateBird restores after a pick.
    	/// GrowUpFinished uses it as the friend template.
    	/// </summary>
    	public int 							index;
			/// <summary>
			/// Grid cell of the piece, copied from the platform in Init and never copied by
			/// AssignObject.
			/// </summary>
			[HideInInspector] public int		pX;
			[HideInInspector] public int		pY;
    	[HideInInspector] public s_Platform sPl;

    	public int 				objType;
			public int 				kind;
    	public bool				bounded;
			public bool				small;
    	public Vector2 			moveOffset = new Vector2(0,0);
    	public GameObject		fx0;
    	public GameObject		bubble;
    	public GameObject		additionalSprites;
    	public GameObject		additionalFxs;
			/// <summary>
			/// Its event_name decides the bubble icon, whether the bubble cycle runs, and what
			/// KillCat leaves in the cell.
			/// </summary>
			public TLevelCat		info;
    	public TWallInfo		wallInfo;
    	/// <summary>
    	/// Counter read and advanced by checkJump. It is reset only when a jump is actually
    	/// launched.
    	/// </summary>
    	[HideInInspector] public int  		jumpStage;
    	/// <summary>
    	/// Set by GrowUp and cleared when growth ends. While true, UpdateBird skips the idle/pick
    	/// branch, and Kill skips fly, burn and unbind effects.
    	/// </summary>
    	[HideInInspector] public bool 		growing;

    	[HideInInspector] public SpriteRenderer sprRend;
    	[HideInInspector] public Transform tr;

			/// <summary>
			/// Shared state for UpdateBird, UpdateBoundedBird and UpdateWall. 0 means at rest, 1 is
			/// the pick pulse started by OnClick, 10/11 shrink in, and 20/21 grow to full size.
			/// </summary>
			[HideInInspector] public int			animStage;
			/// <summary>
			/// Phase of the pick pulse in stage 1. In stages 10, 11, 20 and 21 it is the current
			/// scale itself.
			/// </summary>
			[HideInInspector] public float 	timeCounter;
			[HideInInspector] public float 	growcounter;

	    /// <summary>
	    /// Rest position recorded by Init. The idle slide-down and the pulse lift are both measured
	    /// from it.
	    /// </summary>
	    [HideInInspector] public Vector3 	startPos;

	    /// <summary>
	    /// State of UpdateBubble, 0 to 5. Stage 4 holds until something changes it; ForceBubble
	    /// moves any stage other than 3 straight to 2.
	    /// </summary>
	    [HideInInspector] public int  bubble_stage = 0;
	    [HideInInspector] public float bubble_next_time = 5f;
	    [HideInInspector] public float bubble_timer = 0f;
	    /// <summary>
	    /// Filled on first use in bubble stage 2 and reused afterwards.
	    /// </summary>
	    Animation bubble_anim = null;

	    /// <summary>
	    /// Caches the transform if Init has not, and zeroes the animation counters.
	    /// </summary>
	    void Start()
	    {
	    		if (tr == null) tr = transform;
					timeCounter = 0f;
					growcounter = 0f;
	    }

		/// <summary>
		/// Resolves placeholder kinds 99 and 98 into a real colour. It chooses among colours
		/// enabled in the level options that differ from all four orthogonal neighbours. Example:
		/// colours 1 to 4 enabled and neighbours of kinds 1, 2 and 3 leave only 4. With kind 99
		/// that gives index 3; with kind 98 it gives 9.
		/// </summary>
		public void InitializeRandomBird()
		{
			// In edit mode the placeholder kind stays as authored.
			if (s_Common.editLevelMode) return;
			if (objType == O_BIRD)
			{
				if ((kind == 99) || (kind == 98))
				{
					s_Level lv = s_Level.instance;
					int bird_kind = 1;
					List<int> kinds = new List<int>();
					for (int i = 1; i < (NORMAL_BIRDS_KIND_COUNT+1); i++)
					{
						// Colour i is enabled when birdsGenerationColor[i-1] is above zero. A
						// neighbour of kind i rules the colour out.
						if ((lv.sLevOpt.birdsGenerationColor[i-1]>0) && 
							(lv.GetObjectKind(pX, pY-1)!=i) && (lv.GetObjectKind(pX+1, pY)!=i) && 
							(lv.GetObjectKind(pX, pY+1)!=i) && (lv.GetObjectKind(pX-1, pY)!=i))
						kinds.Add(i);
					}
					// If every enabled colour touches a neighbour of that colour, the level's own
					// random pick is used, so a neighbour may share it.
					if (kinds.Count>0)
					{
						bird_kind = kinds[Random.Range(0, kinds.Count)];
					} else
					{
						bird_kind = lv.GetRandomBirdKind();
					}
					
					if (kind == 99) index = bird_kind-1+0; else index = bird_kind-1+NORMAL_BIRDS_KIND_COUNT;
					kind = bird_kind;
					GetComponent<Animator>().runtimeAnimatorController = 
						s_Prefabs.instance.pObjectsIdleAnimators[index].GetComponent<Animator>().runtimeAnimatorController;
				}
			}
		}
		
	    /// <summary>
	    /// Binds the piece to a platform cell; a null platform keeps the current pX and pY. Then it
	    /// records the current local position as the rest point. It also refreshes the bubble icon,
	    /// which needs info and bubble to be set already.
	    /// </summary>
	    public void Init(s_Platform iPl)
	    {
	    		if (tr == null) tr = transform;
	    		if (sprRend == null) sprRend = GetComponent<SpriteRenderer>();
	    		if (iPl != null)
	    		{
	    			sPl = iPl;
	    			pX 	= iPl.pX;
	    			pY 	= iPl.pY;
	    		}
	    		startPos = tr.localPosition;
	    		
	    		AssignBubble();
	    }
	    
	    /// <summary>
	    /// Starts the pick pulse for the clickable type set, the same set Update routes to the bird
	    /// updates. It swaps birds, friends and O_AIR to their "chosen" controllers, then plays a
	    /// sound chosen by type. The sound branches use their own set: types 12, 14 and 17 pulse
	    /// without a sound branch, and 19 gets a sound without a pulse.
	    /// </summary>
	    public void OnClick()
	    {
	    	if ((objType == O_BIRD) || (objType == O_BIRDBUBBLE) || (objType == O_BIRD_FRIEND) || (objType == O_BONUS) || (objType == O_AIR) || (objType == 11) || (objType == 12) || (objType == 13) || (objType == 14)
	    		|| (objType == 15) || (objType == 16) || (objType == 17) || (objType == 18) || (objType == 20) || (objType == 21)
	    		|| (objType == 22) || (objType == 23) || (objType == 24) || (objType == 25))
	    	{
	    		// UpdateBird's stage 1 reads this as the sine phase, so the pulse starts slightly
	    		// off zero.
	    		timeCounter = 0.2f;
	    		animStage = 1;
	    		if (objType == O_BIRD)
	    		{
						this.GetComponent<Animator>().runtimeAnimatorController = 
							s_Prefabs.instance.pBirds_Animators[kind-1].chosen.GetComponent<Animator>().runtimeAnimatorController;
	    		}
	    		if (objType == O_BIRD_FRIEND)
	    		{
						this.GetComponent<Animator>().runtimeAnimatorController = 
							s_Prefabs.instance.pBirds_Animators[kind_friend].chosen.GetComponent<Animator>().runtimeAnimatorController;
	    		}
	    		if (objType == O_AIR)
	    		{
						this.GetComponent<Animator>().runtimeAnimatorController = 
							s_Prefabs.instance.pEnergyBlock_Animator.chosen.GetComponent<Animator>().runtimeAnimatorController;
	    		}
	    	}
	    	if ((objType == O_BIRD) || (objType == O_BIRD_FRIEND))
	    	{
				// Birds and friends share clip slot 0 and also start the loop channel.
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_pick, s_Audio.instance.clips.clip_object_pick[0]);    
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_loop, s_Audio.instance.clips.clip_object_loop[0]);    	
			} else
	    	if (objType == O_BONUS)
	    	{
				// Bonus clips are indexed by kind. Example: fireworks, kind 2, plays pick[2] and
				// loop[3].
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_pick, s_Audio.instance.clips.clip_object_pick[kind]);    
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_loop, s_Audio.instance.clips.clip_object_loop[1+kind]);    	
			} else
	    	if (objType == O_BIRDBUBBLE)
	    	{
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_pick, s_Audio.instance.clips.clip_object_pick[6]);    
			} else
	    	if ((objType == O_AIR) || (objType == 11) || (objType == 13) || (objType == 15) || (objType == 16) || (objType == 18) || (objType == 19))
	    	{
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_pick, s_Audio.instance.clips.clip_object_pick[0]);    
				// These types stop the loop channel that a bird or bonus pick may have started.
				s_Audio.instance.StopSfx(s_Audio.instance.sfx.sfx_object_loop);    	
			} else
				if ((objType >= 20) && (objType <= 25))
	    	{
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_pick, s_Audio.instance.clips.clip_object_pick[7]);    
				s_Audio.instance.StopSfx(s_Audio.instance.sfx.sfx_object_loop);    	
			}
	    }
	    
	    /// <summary>
	    /// Turns this instance into a copy of a template. It copies gameplay fields, scale,
	    /// rotation and the animator controller, then rebuilds the four child objects by cloning
	    /// the template's. pX, pY, startPos and info are not copied, so the piece keeps its cell
	    /// and drop event. It needs tr and sprRend, which Init sets.
	    /// </summary>
	    public void AssignObject(GameObject newObj)
	    {
	    	s_Object sObj = newObj.GetComponent<s_Object>();
				objType = sObj.objType;
				kind = sObj.kind;
				bounded = sObj.bounded;
				small = sObj.small;
	    	growing = sObj.growing;
				index = sObj.index;
	    		tr.localScale = newObj.transform.localScale;
	    		tr.rotation = newObj.transform.rotation;
	    		moveOffset = sObj.moveOffset;
	    		wallInfo = sObj.wallInfo;
	    	Animator animator = newObj.GetComponent<Animator>();
    		GetComponent<Animator>().runtimeAnimatorController = animator.runtimeAnimatorController;
				// The fx child must exist before UpdateSortingOrder, which puts it one order above
				// the sprite.
				CreateFxObject(sObj);
				CreateBubbleObject(sObj);
				CreateAdditionalSprites(sObj);
				CreateAdditionalFxs(sObj);
				UpdateSortingOrder(sprRend.sortingOrder);
	    }
			
	    /// <summary>
	    /// Destroys the old fx child and resets the tint to opaque white. If the template has fx,
	    /// it clones it under this transform at the template's local offset. The Animator rebind
	    /// coroutine starts only when this object is active, because Unity cannot start coroutines
	    /// on inactive objects.
	    /// </summary>
	    void CreateFxObject(s_Object iObj)
	    {
				ClearFx();
				sprRend.color = new Color(1f,1f,1f,1f);
				if (iObj.fx0 != null)
				{
					fx0 = GameObject.Instantiate(iObj.fx0);		
					fx0.name = iObj.fx0.name;
					fx0.transform.parent = this.transform;
					fx0.transform.localPosition = iObj.fx0.transform.localPosition;
					if (gameObject.activeSelf) StartCoroutine(RebindAnimAfterFixedUpdate());
				}
				
	    }	
	    
	    /// <summary>
	    /// Replaces the bubble child with a clone of the template's. AssignBubble then sets its
	    /// icon and restarts the cycle.
	    /// </summary>
	    void CreateBubbleObject(s_Object iObj)
	    {
				ClearBubble();
				if (iObj.bubble != null)
				{
					bubble = GameObject.Instantiate(iObj.bubble);		
					bubble.name = iObj.bubble.name;
					bubble.transform.parent = this.transform;
					bubble.transform.localPosition = iObj.bubble.transform.localPosition;
					AssignBubble();
				}	    
	    }
	    
	    /// <summary>
	    /// Template child sorting orders act as offsets from this sprite's order. Example: a child
	    /// at 2 on a sprite at 10 becomes 12.
	    /// </summary>
	    void CreateAdditionalSprites(s_Object iObj)
	    {
				ClearAdditionalSprites();
				if (iObj.additionalSprites != null)
				{
					additionalSprites = GameObject.Instantiate(iObj.additionalSprites);		
					additionalSprites.name = iObj.additionalSprites.name;
					additionalSprites.transform.parent = this.transform;
					additionalSprites.transform.localPosition = iObj.additionalSprites.transform.localPosition;
					SpriteRenderer[] sprs = additionalSprites.GetComponentsInChildren<SpriteRenderer>();
					for (int i = 0; i<(sprs.Length); i++) sprs[i].sortingOrder = sprRend.sortingOrder+sprs[i].sortingOrder;
				}	    
	    }	
	    
	    /// <summary>
	    /// Same offset scheme as CreateAdditionalSprites, applied to every Renderer, so particle
	    /// renderers are included.
	    /// </summary>
	    void CreateAdditionalFxs(s_Object iObj)
	    {
				ClearAdditionalFxs();
				if (iObj.additionalFxs != null)
				{
					additionalFxs = GameObject.Instantiate(iObj.additionalFxs);		
					additionalFxs.name = iObj.additionalFxs.name;
					additionalFxs.transform.parent = this.transform;
					additionalFxs.transform.localPosition = iObj.additionalFxs.transform.localPosition;
					Renderer[] sprs = additionalFxs.GetComponentsInChildren<Renderer>();
					for (int i = 0; i<(sprs.Length); i++) sprs[i].sortingOrder = sprRend.sortingOrder+sprs[i].sortingOrder;
				}	    
	    }	
	    
	    /// <summary>
	    /// Maps the drop event to a pDropBubbles slot. A bonus with value v uses v-1, a key uses
	    /// v+4, and the other drops use fixed slots 7 to 12. Example: Drop_bonus value 3 gives slot
	    /// 2, and Drop_key value 1 gives slot 5. Any other event leaves -1, and the icon is not
	    /// touched.
	    /// </summary>
	    public void AssignBubble()
	    {
	    		int suffix = -1;
	    		
	    		if (info.event_name == TCatEvent.Drop_bonus) suffix = info.event_value-1;
	    		if (info.event_name == TCatEvent.Drop_key) suffix = info.event_value + 4;
	    		if (info.event_name == TCatEvent.Drop_energy_block) suffix = 7;
	    		if (info.event_name == TCatEvent.Drop_life_buoy) suffix = 8;
	    		if (info.event_name == TCatEvent.Drop_extinguisher) suffix = 9;
	    		if (info.event_name == TCatEvent.Drop_shovel) suffix = 10;
	    		if (info.event_name == TCatEvent.Drop_whiskx) suffix = 11;
	    		if (info.event_name == TCatEvent.Drop_snowball) suffix = 12;

	    		if ((bubble != null) && (suffix>=0))
	    		{
	    			GameObject icon = bubble.transform.Find("icon").gameObject;
					// Setting an icon also rewinds the show cycle to its start.
					if (icon != null) {	icon.GetComponent<SpriteRenderer>().sprite = s_Prefabs.instance.pDropBubbles[suffix]; bubble_stage = 0; bubble_timer = 0f; }	    			
	    		}
	    }
	    
	    /// <summary>
	    /// Hint-bubble cycle for O_BUBBLE pieces. Stage 0 waits only if the event is a drop, then
	    /// arms a random delay between s_Const's min and max. Stage 1 counts the delay. Stage 2
	    /// shows the bubble. Stage 3 holds it for bubble_show_duration, then plays hide. Stage 5
	    /// deactivates it and returns to 0.
	    /// </summary>
	    void UpdateBubble()
	    {
	    		if (bubble == null) return;
    
	    		switch (bubble_stage)
	    		{
	    			case 0:
	    				if ((info.event_name == TCatEvent.Drop_bonus)||(info.event_name == TCatEvent.Drop_key)||(info.event_name == TCatEvent.Drop_energy_block)||
	    				(info.event_name == TCatEvent.Drop_life_buoy)||(info.event_name == TCatEvent.Drop_extinguisher)
	    				||(info.event_name == TCatEvent.Drop_shovel)||(info.event_name == TCatEvent.Drop_whiskx)||(info.event_name == TCatEvent.Drop_snowball)
	    				)
	    				{
	    					bubble_timer = 0f;
	    					bubble_next_time = Random.Range(s_Const.bubble_show_interval_min, s_Const.bubble_show_interval_max);
	    					bubble_stage = 1;
	    				}
	    				break;
	    			case 1:
	    				bubble_timer+=Time.deltaTime;
	    				if (bubble_timer>=bubble_next_time) 
	    				{
	    					bubble_stage = 2;
	    					bubble_timer = 0f;
	    					bubble_next_time = 5f;
	    				}
	    				break;
	    			case 2:
	    				bubble.SetActive(true);
	    				if (bubble_anim == null) bubble_anim = bubble.GetComponent<Animation>();
						// The clip names are built with a fixed 0, giving "bubble_0_show" and
						// "bubble_0_hide".
						bubble_anim.Play("bubble_" + 0.ToString() + "_show");
						bubble_next_time = s_Const.bubble_show_duration;
						bubble_stage = 3;
	    				break;
	    			case 3:
	    				bubble_timer+=Time.deltaTime;
	    				if (bubble_timer>=bubble_next_time)
	    				{
	    					bubble_anim.Play("bubble_" + 0.ToString() + "_hide");
	    					bubble_stage = 4;
	    					bubble_timer = 0f;
	    				}
	    				break;
	    				
	    			case 4: //Do nothing without events
	    				break;
	    				
	    			case 5:
	    				bubble.SetActive(false);
	    				bubble_stage = 0;
	    				bubble_timer = 0f;
	    				bubble_anim.Stop();
	    				break;
	    		}
	    }
	    
	    /// <summary>
	    /// Shows the bubble at once for drop-event O_BUBBLE pieces. If it is already showing (stage
	    /// 3), it instead zeroes the timer, which extends the display by a full duration.
	    /// </summary>
	    public void ForceBubble()
	    {
	    		if (objType == O_BUBBLE) 
	    			if ((info.event_name == TCatEvent.Drop_bonus)||(info.event_name == TCatEvent.Drop_key)||(info.event_name == TCatEvent.Drop_energy_block)||
	    				(info.event_name == TCatEvent.Drop_life_buoy)||(info.event_name == TCatEvent.Drop_extinguisher)
	    				||(info.event_name == TCatEvent.Drop_shovel)||(info.event_name == TCatEvent.Drop_whiskx)||(info.event_name == TCatEvent.Drop_snowball))
	    				{
									if (bubble_stage !=3) bubble_stage = 2; else bubble_timer = 0f;
	    				}
	    }
	    
	    /// <summary>
	    /// Destroy takes effect at the end of the frame and the field keeps its reference. Unity's
	    /// null check reports a destroyed object as null from then on.
	    /// </summary>
	    public void ClearFx()
	    {
				if (fx0 != null)
				{
					Destroy(fx0);
				}	    
	    }
	    
	    public void ClearBubble()
	    {
				if (bubble != null)
				{
					Destroy(bubble);
				}	    
	    }
	    
	    public void ClearAdditionalSprites()
	    {
				if (additionalSprites != null)
				{
					Destroy(additionalSprites);
				}	    
	    }
	    
	    public void ClearAdditionalFxs()
	    {
				if (additionalFxs != null)
				{
					Destroy(additionalFxs);
				}	    
	    }

	    /// <summary>
	    /// Waits one fixed update, then calls Animator.Rebind so the controller re-resolves its
	    /// bindings with the new fx child in place.
	    /// </summary>
	    IEnumerator RebindAnimAfterFixedUpdate()
	    {
				Animator tanim = GetComponent<Animator>();
		        yield return new WaitForFixedUpdate();
		        tanim.Rebind();
	    }
	    
	    /// <summary>
	    /// Nothing animates in edit mode. Clickable types branch on bounded: free pieces run
	    /// UpdateBird, and bounded ones run the shrink/grow machine.
	    /// </summary>
	    void Update()
	    {
	    	if (!s_Common.editLevelMode)
	    	{
			    if ((objType == O_BIRD) || (objType == O_BIRDBUBBLE) || (objType == O_BIRD_FRIEND) || (objType == O_BONUS) || (objType == O_AIR) || (objType == 11) || (objType == 12) || (objType == 13) 
			    || (objType == 14) || (objType == 15) || (objType == 16) || (objType == 17) || (objType == 18) || (objType == 20) || (objType == 21) || (objType == 22) || (objType == 23) || (objType == 24)
			    || (objType == 25))
			    {
						if (!bounded) 
						{
			    		UpdateBird();
			    	} else {
			    		UpdateBoundedBird();
			    	}
			    } else
			    if (objType == O_BUBBLE)
			    {
			    		UpdateBubble();
			    } else
			    if (objType == O_WALL)
					{
						UpdateWall();
					}
				}
	    }
	    
	    /// <summary>
	    /// Full-size pieces that are not growing slide down to rest in stage 0, or pulse in stage
	    /// 1. Small or growing pieces only run stage 10, which scales from timeCounter up to 1 at
	    /// 1.3 per second. During stage 10 the piece sits 0.2*(1-scale) below rest.
	    /// </summary>
	    void UpdateBird()
	    {
	    		if ((!small)&&(!growing))
	    		{
		    		// Only the selected cell in s_Game may stay picked. Every other piece returns
		    		// to unit scale, idle controller and stage 0.
		    		if ((s_Game.instance.checked_x!=pX)||(s_Game.instance.checked_y!=pY)) 
		    		{
		    			tr.localScale = new Vector3(1f, 1f, 1f);
		    			if (animStage!=0) GetComponent<Animator>().runtimeAnimatorController = s_Prefabs.instance.pObjectsIdleAnimators[index].GetComponent<Animator>().runtimeAnimatorController;
		    			animStage = 0;
		    		}
		    		switch (animStage)
		    		{
		    			case 0 :
		    				if (tr.localPosition.y > startPos.y)
		    				{
		    					// Falls at one unit per second and snaps exactly to startPos so it
		    					// cannot overshoot.
		    					tr.localPosition+= new Vector3(0f, -Time.deltaTime*1f, 0f);
		    					if (tr.localPosition.y <= startPos.y) tr.localPosition = startPos;
		    				}
		    				break;
		    			case 1 :
		    				timeCounter+=Time.deltaTime*4f;
		    				// The phase advances 4 per second, so |sin| repeats about every 0.79
		    				// s. Example: at phase π/2 the scale is 1.1 and the piece lifts
		    				// (1.1-1)*0.8 = 0.08 above rest.
		    				float nScale = 1f + Mathf.Abs(Mathf.Sin(timeCounter))*(0.1f);
		    				tr.localScale = new Vector3(nScale, nScale, nScale);
		    				tr.localPosition = startPos + new Vector3(0f, (nScale-1f)*0.8f, 0f);
		    				break;
		    		}
	    		} else
	    		{
	    			switch (animStage)
	    			{
	    				case 10:
								timeCounter+=Time.deltaTime*1.3f;
								if (timeCounter>=1f) {timeCounter = 1f; animStage = 0;}
		    				transform.localScale = new Vector2(timeCounter, timeCounter);
		    				tr.localPosition = startPos-new Vector3(0f, (1f-timeCounter)*0.2f, 0f);
	    					break;
	    			}
	    		}
	    }

	    /// <summary>
	    /// Stage 10 resets the scale to 0. Stage 11 grows small pieces to 0.7 at 1 per second,
	    /// taking 0.7 s. Stage 20 starts at 0.7, and stage 21 reaches 1 after 0.3 s. It then clears
	    /// growing, decrements growEggsCount, and calls DoMatchObjects(false) once the count
	    /// reaches zero or below.
	    /// </summary>
	    void UpdateBoundedBird()
	    {
	    		switch (animStage)
	    		{
	    			case 10: 
							timeCounter = 0f; animStage = 11;
							break;
	    			case 11:
						if (small)
						{
							timeCounter+=Time.deltaTime*1f;
							if (timeCounter>=STICKS_SCALE) {timeCounter = STICKS_SCALE; animStage = 0;}
		    			transform.localScale = new Vector2(timeCounter, timeCounter);
		    		}
		    		break;
		    	case 20:
		    		timeCounter = STICKS_SCALE;
		    		animStage = 21;
		    		break;
		    	case 21:
		    		timeCounter+=Time.deltaTime*1f;
						if (timeCounter>=1f) 
						{
							timeCounter = 1f; 
							growing = false;
							animStage = 0;
							s_Game.instance.growEggsCount--;
							if (s_Game.instance.growEggsCount<=0) 
							{
								s_Game.instance.DoMatchObjects(false);
							}	    		
	    			}
		    		transform.localScale = new Vector2(timeCounter, timeCounter);
		    		break;
	    		}
	    }
	    
	    /// <summary>
	    /// Walls run the same scale machine and grow counting as UpdateBoundedBird.
	    /// </summary>
	    void UpdateWall()
	    {
	    		switch (animStage)
	    		{
	    			case 10: 
							timeCounter = 0f; animStage = 11;
							break;
	    			case 11:
						if (small)
						{
							timeCounter+=Time.deltaTime*1f;
							if (timeCounter>=(STICKS_SCALE)) {timeCounter = (STICKS_SCALE); animStage = 0;}
		    			transform.localScale = new Vector2(timeCounter, timeCounter);
		    		}
		    		break;
		    	case 20:
		    		timeCounter = (STICKS_SCALE);
		    		animStage = 21;
		    		break;
		    	case 21:
		    		timeCounter+=Time.deltaTime*1f;
						if (timeCounter>=1f) 
						{
							timeCounter = 1f; 
							growing = false;
							animStage = 0;
							s_Game.instance.growEggsCount--;
							if (s_Game.instance.growEggsCount<=0) 
							{
								s_Game.instance.DoMatchObjects(false);
							}	    		
	    			}
		    		transform.localScale = new Vector2(timeCounter, timeCounter);
		    		break;
	    		}
	    }
	    
	    /// <summary>
	    /// Only the main sprite and fx0 are re-sorted here. Additional sprites and fxs got their
	    /// offsets when they were cloned.
	    /// </summary>
	    public void UpdateSortingOrder(int value)
	    {
	    		sprRend.sortingOrder = value;
	    		if (fx0 != null) fx0.GetComponent<Renderer>().sortingOrder = value+1;
	    }
	    
	    /// <summary>
	    /// Starts the first inactive mover in s_Game.movedObjects, scanning entries 0 to Length-2,
	    /// and counts one player move. If none is free, nothing moves and no move is counted.
	    /// </summary>
	    public void StartMovingObject(List<TPoint> iPath)
	    {
				for (int i = 0, j = s_Game.instance.movedObjects.Length;i<(j-1);i++)
				{
					if (!s_Game.instance.movedObjects[i].activeSelf) {s_Game.instance.movedObjects[i].GetComponent<s_MovingObject>().StartMoving(iPath);	s_Player.moves++; s_Game_GUI.instance.UpdatePanelTask1(false); break;}
				}
	    }
	    
	    /// <summary>
	    /// Removes or transforms this piece. val chooses the effect: "simple"/"rocket" fly away,
	    /// "burned" burns, "shocked" plays a lightning explosion, and "color" repaints to
	    /// iGroupColor. Any other value unbinds a bounded bird. The selection is cleared first. The
	    /// GUI panel and clickable-object check are refreshed even when the object is already
	    /// inactive.
	    /// </summary>
	    public void Kill (string val, int iGroupColor)
		{
				if (gameObject.activeSelf)
				{
					if ((pX == s_Game.instance.checked_x) && (pY == s_Game.instance.checked_y)) s_Game.instance.UnCheckObject();
					if ((objType == O_BIRD) || (objType == O_BIRD_FRIEND))
					{
						if (!bounded)
						{
							// Matches are counted per colour for normal birds before the size
							// check, so small birds count too. Paint does not count.
							if ((objType == O_BIRD) && (val != "color"))
							{
								s_Player.birdsMatched[kind-1]++;
							}
							if ((val == "simple")||(val == "rocket"))
							{
								if ((!small) && (!growing))
								{
									// Overwriting kind makes pBirds_Animators[6], the friend slot,
									// supply the fly prefab. The change to kind stays on this
									// instance.
									if (objType == O_BIRD_FRIEND) kind = 7;
									GameObject fly = GameObject.Instantiate(s_Prefabs.instance.pBirds_Animators[kind-1].fly);
									fly.GetComponent<s_FlyingBird>().StartFlying(pX, pY);
									s_Player.Score(TScore.bird_match);
								}
								// The piece is hidden even when small or growing, just without the
								// flying bird or score.
								this.gameObject.SetActive(false);
							} else if (val == "burned")
							{
								// Small or growing birds hit by fire are left untouched and stay
								// active.
								if ((!small) && (!growing))
								{
									if (objType == O_BIRD_FRIEND) s_Player.award_CrownsKilled++;
									s_Player.award_BirdsWereBurned++;
									s_Awards.CheckForNewAwards();
									GameObject burned = Instantiate(s_Prefabs.instance.pBirds_Burn, this.transform.position, Quaternion.identity);							
									burned.transform.parent = this.tr.parent;
									burned.GetComponent<SpriteRenderer>().sortingOrder = sprRend.sortingOrder+1;
									burned.SetActive(true);		
									this.gameObject.SetActive(false);
									s_Player.Score(TScore.bird_match);
			            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_bomba_burn);
								}
							} else if (val == "shocked")
							{
								// Uses the chain-lightning entry's explosion slot 2+kind-1.
								// Example: kind 3 uses slot 4.
								GameObject animObj = Instantiate(s_Prefabs.instance.pBonuses_Animators[kind_chainlightning-1].explosion[2+kind-1], this.transform.position, Quaternion.identity);
								animObj.transform.parent = this.tr.parent;
								animObj.SetActive(true);
								this.gameObject.SetActive(false);
								s_Player.Score(TScore.bird_match);
							} else if (val == "color") {
								// An unbounded bird becomes the free template of the group colour.
								// Example: iGroupColor 2 uses template 1.
								AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[iGroupColor-1].gameObject);
								s_Player.Score(TScore.bird_paint_drop);
							}								
						} else if (val == "color") {
								AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[iGroupColor-1+NORMAL_BIRDS_KIND_COUNT].gameObject);
								s_Player.Score(TScore.bird_paint_drop);
						} else {
								// Unbinding swaps to the free template of the same kind; friends
								// use template 21. The piece stays active.
								if ((!small) && (!growing)) 
								{
									s_Player.award_BirdsUnbounded++;
									s_Awards.CheckForNewAwards();
									if (objType != O_BIRD_FRIEND) AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[kind-1].gameObject); else AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[21].gameObject);
									GameObject sparkle = Instantiate(s_Prefabs.instance.pBirds_Unbound, this.transform.position, Quaternion.identity);							
									sparkle.transform.parent = this.tr.parent;
									sparkle.SetActive(true);	
									sparkle.GetComponent<Animator>().enabled = true;
									s_Player.Score(TScore.bird_unbound);
									s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_bird_unbound);
								}
						}
					} else if (objType == O_BONUS)
					{
						// Only bonus kinds 1 to 4 react. Bomb, fireworks and chain lightning use
						// explosion[0]. Paint uses the explosion of its colour and picks a random
						// colour when given 0. Example: iGroupColor 3 gives explosion[2].
						if ((kind>=1) && (kind<=4))
						{
							GameObject animObj;
							if ((kind>=1) && (kind<=3)) animObj = Instantiate(s_Prefabs.instance.pBonuses_Animators[kind-1].explosion[0], this.transform.position, Quaternion.identity);
							else
							{
								if (iGroupColor == 0) iGroupColor = s_Level.instance.GetRandomBirdKind();
								animObj = Instantiate(s_Prefabs.instance.pBonuses_Animators[kind-1].explosion[iGroupColor-1], this.transform.position, Quaternion.identity);
							}
							switch (kind)
							{
								case kind_bomb : s_Player.Score(TScore.bird_bomb); break;
								case kind_fireworks : s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_fireworks_exp); s_Player.Score(TScore.bird_fireworks); break;
								case kind_chainlightning : s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lightning_exp); s_Player.Score(TScore.bird_chainlightning); break;
								case kind_paintlightning : s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_paint_exp); s_Player.Score(TScore.bird_paint); break;
							}
							animObj.transform.parent = this.tr.parent;
							animObj.SetActive(true);
							// The explosion object receives the colour, kind and cell it acts
							// from.
							s_Bonus_explosion bex = animObj.GetComponent<s_Bonus_explosion>();
							bex.groupColor = iGroupColor;
							bex.kind = kind;
							bex.pX = pX;
							bex.pY = pY;
							this.gameObject.SetActive(false);
						}
					} else if (objType == O_WALL)
					{
						// A free wall is destroyed. A bounded wall only loses its binding: it
						// overlays an effect showing its current sprite, switches to
						// pWallAnimator[0] and stays active, so it takes a second Kill to destroy
						// it.
						if (!bounded)
						{
							s_Player.award_WallsDestroyed++;
							s_Awards.CheckForNewAwards();
							GameObject animObj = Instantiate(wallInfo.pWallExplosion[0], this.transform.position, Quaternion.identity);
							animObj.transform.parent = this.tr.parent;
							animObj.SetActive(true);
							this.gameObject.SetActive(false);
							s_Player.Score(TScore.wall_destroy);
							s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_wall_destroy, s_Audio.instance.clips.clip_wall_destroy[1]);
						} else
						{
							bounded = false;
							GameObject animObj = Instantiate(wallInfo.pWallExplosion[1], this.transform.position, Quaternion.identity);
							animObj.GetComponent<SpriteRenderer>().sprite = this.GetComponent<SpriteRenderer>().sprite;
							animObj.GetComponent<Renderer>().sortingOrder = this.GetComponent<Renderer>().sortingOrder+1;
							animObj.transform.parent = this.tr.parent;
							animObj.SetActive(true);
							GetComponent<Animator>().runtimeAnimatorController = 
								wallInfo.pWallAnimator[0].runtimeAnimatorController;
							s_Player.Score(TScore.wall_unbound);
							s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_wall_destroy, s_Audio.instance.clips.clip_wall_destroy[0]);
						}
					}
				}
				s_Game_GUI.instance.UpdatePanelTask1(false);
				s_Game.instance.CheckClickableObjects();
			}
			
	    /// <summary>
	    /// Scores by cat kind and spawns the cat's match animation two orders above, handing it the
	    /// bird list. If info names a drop, this object becomes that drop's template and stays
	    /// active; otherwise it is hidden. Example: Drop_bonus value 2 uses template 13, and
	    /// Drop_key value 1 uses template 37.
	    /// </summary>
	    public void KillCat(List<TPoint> birds)
	    {
	    	switch (kind)
	    	{
	    		case kind_01sock : s_Player.Score(TScore.cat_1); break;
	    		case kind_02needle : s_Player.Score(TScore.wall_destroy); break;
	    		case kind_03tiger : s_Player.Score(TScore.boss_attack); break;
	    		case kind_04boss : s_Player.Score(TScore.cat_4);break;
	    		case kind_05seller : s_Player.Score(TScore.cat_5);break;
	    	}
	    	
	    	// kind must be 1 to 5 to index pCats_Animators, matching the switch above.
	    	GameObject match = Instantiate(s_Prefabs.instance.pCats_Animators[kind-1].match, this.transform.position, Quaternion.identity);
    		match.GetComponent<Renderer>().sortingOrder = sprRend.sortingOrder+2;

				match.GetComponent<s_MatchCat>().StartAnimation(birds);
				
				if (info.event_name == TCatEvent.Drop_bonus) 
				{ 
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[11+info.event_value].gameObject); 
					this.gameObject.SetActive(true);
				}
				else
				if (info.event_name == TCatEvent.Drop_key) 
				{ 
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[35+info.event_value*2].gameObject); 
					this.gameObject.SetActive(true);
				}
				else 
				if (info.event_name == TCatEvent.Drop_energy_block)
				{
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[33].gameObject);
					this.gameObject.SetActive(true);
				}
				else
				if (info.event_name == TCatEvent.Drop_life_buoy)
				{
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[40].gameObject);
					this.gameObject.SetActive(true);
				}
				else
				if (info.event_name == TCatEvent.Drop_extinguisher)
				{
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[42].gameObject);
					this.gameObject.SetActive(true);
				}
				else
				if (info.event_name == TCatEvent.Drop_shovel)
				{
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[60].gameObject);
					this.gameObject.SetActive(true);
				}
				else
				if (info.event_name == TCatEvent.Drop_whiskx)
				{
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[61].gameObject);
					this.gameObject.SetActive(true);
				}
				else
				if (info.event_name == TCatEvent.Drop_snowball)
				{
					AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[62].gameObject);
					this.gameObject.SetActive(true);
				}
				else			
				this.gameObject.SetActive(false);
				
				s_Player.catsWereKilled++;
				s_Player.award_CatsWereKilled++;
				s_Game_GUI.instance.UpdatePanelTask1(false);
	    }
	    
    	/// <summary>
    	/// Starts growth of a small piece and adds one to growEggsCount. A free normal bird is
    	/// hidden and replaced by an s_GrowupBird animation at its cell. A friend spawns the same
    	/// animation but stays active. Bounded birds and walls grow in place through animStage 20.
    	/// Pieces that are not small do nothing.
    	/// </summary>
    	public void GrowUp()
	    {
				s_Prefabs 	spr = s_Prefabs.instance;
				s_Level 		slv = s_Level.instance;
				s_Game 		sg = s_Game.instance;
				if (objType == O_BIRD)
				{
					if ((kind>=1) && (kind<=NORMAL_BIRDS_KIND_COUNT) && (small))
					{
						if (!bounded)
						{
							growing = true;
							GameObject animObj = Instantiate(spr.pBirds_Animators[kind-1].growup, this.transform.position, Quaternion.identity);
							animObj.transform.parent = slv.levObj.transform;
							animObj.SetActive(true);
							animObj.GetComponent<SpriteRenderer>().sortingOrder = sprRend.sortingOrder+1;
							s_GrowupBird gbird = animObj.GetComponent<s_GrowupBird>();
							gbird.pX = pX;
							gbird.pY = pY;
							this.gameObject.SetActive(false);
							// Each increment must be matched by GrowUpFinished or by stage 21
							// finishing, or the matching pass never runs.
							sg.growEggsCount++;
						} else
						{
							small = false;
							growing = true;
							animStage = 20;
							sg.growEggsCount++;
						}	
					}
				} else
				if (objType == O_BIRD_FRIEND)
				{
					if (small)
					{
						growing = true;
						GameObject animObj = Instantiate(spr.pBirds_Animators[kind_friend].growup, this.transform.position, Quaternion.identity);
						animObj.transform.parent = slv.levObj.transform;
						animObj.SetActive(true);
						animObj.GetComponent<Renderer>().sortingOrder = sprRend.sortingOrder+1;
						s_GrowupBird gbird = animObj.GetComponent<s_GrowupBird>();
						gbird.pX = pX;
						gbird.pY = pY;
						sg.growEggsCount++;
					}
				} else 
				if (objType == O_WALL)
				{
					if (small)
					{
						small = false;
						growing = true;
						animStage = 20;
						sg.growEggsCount++;
					}
				}
	    }
	    
    	/// <summary>
    	/// Ends an s_GrowupBird growth. It swaps in the full-size template: by kind for birds, by
    	/// index for friends. It then re-shows the piece and triggers matching when no growths
    	/// remain.
    	/// </summary>
    	public void GrowUpFinished()
	    {
				s_Prefabs 	spr = s_Prefabs.instance;
				s_Game 		sg = s_Game.instance;
				if (objType == O_BIRD)
				{
						AssignObject(spr.pObjectsIdleAnimators[kind-1].gameObject);
				} else
				if (objType == O_BIRD_FRIEND)
				{
						AssignObject(spr.pObjectsIdleAnimators[index].gameObject);
				}
				this.gameObject.SetActive(true);
				sg.growEggsCount--;
				if (sg.growEggsCount<=0) 
				{
					sg.DoMatchObjects(false);
				}	    
	    }
	    
	    /// <summary>
	    /// Moves a cat one step in a random empty direction using the boss cat's move prefab for
	    /// that direction; -1 leaves it in place. The mover replaces this hidden object and is
	    /// stored in the first null slot of s_Game.movingCats, or appended if there is none.
	    /// </summary>
	    public void MoveCat()
	    {
	    	s_Level   slv = s_Level.instance;
	    	s_Game sg = s_Game.instance;
	    	
	    	int dir = slv.GetRandomEmptyDirectionAround(pX, pY);
	    	
	    	if (dir!=-1) 
	    	{
		    	GameObject animObj = Instantiate(s_Prefabs.instance.pCats_Animators[kind_04boss-1].move[dir], this.transform.position, Quaternion.identity);
		    	animObj.transform.parent = slv.levObj.transform;
		    	animObj.GetComponent<Renderer>().sortingOrder = sprRend.sortingOrder; 
		    	animObj.GetComponent<s_MovingCat>().StartMoving(dir, pX, pY);
		    	this.gameObject.SetActive(false);
		    	
		    	int oc = sg.movingCats.Count;
		    	bool placed = false;
		    	for (int i = 0;i<oc;i++)
		    	{
		    		if (sg.movingCats[i] == null) {sg.movingCats[i] = animObj; placed = true; break;}
		    	}
		    	if (!placed)
		    	{
		    		sg.movingCats.Add(animObj);
		    	}
	    	}
	    }
	    
	    /// <summary>
	    /// If checkJump allows, sends a jumping-cat animation from this cell to a free map cell. If
	    /// no cell is found (X is -1), jumpStage is not reset, so the next call tries again.
	    /// Storing the jumper reuses null list slots the same way MoveCat does.
	    /// </summary>
	    public void JumpCat()
	    {
				if (checkJump())
				{
					s_Level   slv = s_Level.instance;
					s_Game 	  sg = s_Game.instance;
	    		s_Prefabs pr = s_Prefabs.instance;

		    	TPoint dest = slv.GetAvailableMapCoord(true);
		    	
		    	if (dest.X != -1)
		    	{
						jumpStage = 0;
		    		GameObject jumpingCat = Instantiate(pr.pCats_Animators[kind_05seller-1].move[0], this.transform.position, Quaternion.identity);
		    		jumpingCat.transform.parent = slv.levObj.transform;
		    		jumpingCat.GetComponent<Renderer>().sortingOrder = sprRend.sortingOrder; 
						jumpingCat.GetComponent<s_JumpingCat>().StartAnimation(F.Point(pX, pY), dest);
		    		this.gameObject.SetActive(false);
		    		
			    	int oc = sg.jumpingCats.Count;
			    	bool placed = false;
			    	for (int i = 0;i<oc;i++)
			    	{
			    		if (sg.jumpingCats[i] == null) {sg.jumpingCats[i] = jumpingCat; placed = true; break;}
			    	}
			    	if (!placed)
			    	{
			    		sg.jumpingCats.Add(jumpingCat);
			    	}
		    	}
		    }
	    }
	    
	    /// <summary>
	    /// Example: jumpStage 0 returns false and becomes 1; the next call sees 1, which is not
	    /// below 1, and returns true.
	    /// </summary>
	    bool checkJump()
	    {
				if (jumpStage<(TIGER_JUMP_DELAY-1))
				{
					jumpStage++;
					return false;
				} else return true;
	    }
	    
	    /// <summary>
	    /// Stops emission of every particle system in the additional fxs and hides the main sprite.
	    /// The object stays active until ClearFireObject.
	    /// </summary>
	    public void StartBlowingOutFire()
	    {
	    		if (additionalFxs != null)
	    		{
	    			ParticleSystem[] pss = additionalFxs.GetComponentsInChildren<ParticleSystem>();
	    			for (int i = 0, il = pss.Length; i<il; i++) pss[i].Stop();
	    		}
	    		sprRend.enabled = false;
	    }
	    
	    /// <summary>
	    /// Resets this object to template 0 and re-enables the sprite renderer hidden by
	    /// StartBlowingOutFire, then deactivates it.
	    /// </summary>
	    public void ClearFireObject()
	    {
	    		AssignObject(s_Prefabs.instance.pObjectsIdleAnimators[0].gameObject);
	    		sprRend.enabled = true;
	    		this.gameObject.SetActive(false);
	    }
}
