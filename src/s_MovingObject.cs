/*
 * Animates one game piece along a grid path, cell by cell, and then resolves what happens at the
 * destination. StartMoving takes the piece from the first path cell of s_Level.Map and empties
 * that cell. It copies the piece's animator controller, effect and extra sprites onto this object
 * and sets a speed from the path length. Update then lerps between cell positions each frame,
 * re-sorting against neighbouring cells and turning directional sprites at each step. When the
 * last cell is reached, Finish either triggers a type-specific match on the target or places the
 * piece into the destination cell and asks s_Game to check for matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_MovingObject : MonoBehaviour {

	public GameObject fx0;

	private int objType;
	private int kind;
	private int index;

	/// <summary>
	/// Rate of the lerp counter, indexed by path length. A two-cell path uses 4, so each segment
	/// takes 0.25 s, and paths of 20 or more cells use the last entry, 16.5. Entries 0 and 1 are
	/// never read, since StartMoving returns for shorter paths.
	/// </summary>
	private float[] MovedObjectsSpeed = new float[]{2f,3f,4f,5f,6f,7f,8f,9f,10f,11.5f,12f,12.5f,13f,13.5f,14f,14.5f,15f,15.5f,16f,16.5f};

	/// <summary>
	/// Added to every cell position along the path. It is copied from the carried s_Object so the
	/// piece keeps that object's offset while moving.
	/// </summary>
	public Vector3 moveOffset = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Start and end of the current segment. They are Vector2, so the z of the cell positions is
	/// dropped and the piece moves at local z 0.
	/// </summary>
	private Vector2 vA;
	private Vector2 vB;

	[HideInInspector]
	public TPoint b;

	private List<TPoint> path;
	/// <summary>
	/// Index in path of the cell the current segment starts from; the segment ends at pathIndex +
	/// 1.
	/// </summary>
	private int pathIndex;
	/// <summary>
	/// Interpolation parameter of the current segment, advanced by deltaTime times speed and reset
	/// to 0 at each cell.
	/// </summary>
	private float timeCounter;
	private float speed;

	private Transform tr;
	private SpriteRenderer rend;
	private Animator anim;

	private s_Level sLevel;
	private s_Prefabs sPrefabs;

	public void StartMoving(List<TPoint> iPath) {
		tr = transform;
		anim = GetComponent<Animator>();
		rend = GetComponent<SpriteRenderer>();
		sLevel = s_Level.instance;
		sPrefabs = s_Prefabs.instance;
		// A path needs a start and an end cell. With fewer points only the component caches are
		// filled and the object is left as it was.
		if (iPath.Count < 2) {
			return;
		}
		Renderer objRend0 = sLevel.Map[iPath[0].X, iPath[0].Y].sObj.sprRend;
		s_Object sObj = sLevel.Map[iPath[0].X, iPath[0].Y].sObj;
		moveOffset = sObj.moveOffset;
		Transform objTr = sLevel.Map[iPath[0].X, iPath[0].Y].sObj.tr;
		// The real object at the start cell is reset to its rest position and scale before its
		// cell is emptied below.
		objTr.localPosition = sObj.startPos;
		objTr.localScale = new Vector3(1f,1f,1f);
		b = iPath[iPath.Count - 1];
		objType = sObj.objType;
		kind = sObj.kind;
		index = sObj.index;
		gameObject.SetActive(true);
		ClearFx();
		// Sorting rule, repeated in Update: when the next cell has a larger Y or a smaller X, the
		// piece sorts 2 above that cell's object, otherwise 2 above the current cell's. This
		// leaves order +1 free for the effect sprite.
		if (iPath[1].Y > iPath[0].Y || iPath[1].X < iPath[0].X) {
			Renderer nextRend = sLevel.Map[iPath[1].X, iPath[1].Y].sObj.sprRend;
			rend.sortingOrder = nextRend.sortingOrder + 2;
		} else {
			rend.sortingOrder = objRend0.sortingOrder + 2;
		}
		// Picks the moving animator by type. Types 1, 6 and 18 are replaced by a
		// direction-specific controller in UpdateSpriteImage below. Birds and bonuses index by
		// kind-1, figures by kind directly.
		if (objType == 1) {
			anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[kind-1].move[0].GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 6) {
			anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[6].move[0].GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 4) {
			anim.runtimeAnimatorController = sPrefabs.pBonuses_Animators[sObj.kind-1].move.GetComponent<Animator>().runtimeAnimatorController;
			AssignFxFromObject(sPrefabs.pBonuses_Animators[sObj.kind-1].move);
		} else if (objType == 10) {
			anim.runtimeAnimatorController = sPrefabs.pEnergyBlock_Animator.move.GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 11) {
			anim.runtimeAnimatorController = sPrefabs.pSeaNestling_Animator.move_lifebuoy.GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 13) {
			anim.runtimeAnimatorController = sPrefabs.pExtinguisher_Animator.move.GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 15) {
			anim.runtimeAnimatorController = sPrefabs.pShovel_Animator.move.GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 16) {
			anim.runtimeAnimatorController = sPrefabs.pFood_Animator.move.GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType == 18) {
			anim.runtimeAnimatorController = sPrefabs.pSnowBall_Animator.move[0].GetComponent<Animator>().runtimeAnimatorController;
		} else if (objType >= 20 && objType <= 25) {
			anim.runtimeAnimatorController = sPrefabs.pFigure_Animator[objType - 20].parts[kind].move.GetComponent<Animator>().runtimeAnimatorController;
			// Moving a figure piece (types 20 to 25) raises the player's figure tally and
			// refreshes the task panel.
			s_Player.figureMoved ++;
			s_Game_GUI.instance.UpdatePanelTask1(false);
		} else {
			anim.runtimeAnimatorController = sPrefabs.pObjectsIdleAnimators[sObj.index].GetComponent<Animator>().runtimeAnimatorController;
		}
		// Runs after the sorting order is set, because the extra sprites' orders are offsets from
		// rend.sortingOrder.
		AssignAdditionalSpritesFromObject(sObj);
		// The start cell now holds the idle animator at index 0 and is hidden, so this object
		// alone shows the piece until Finish.
		sLevel.Map[iPath[0].X, iPath[0].Y].sObj.AssignObject(sPrefabs.pObjectsIdleAnimators[0].gameObject);
		sLevel.Map[iPath[0].X, iPath[0].Y].objObj.SetActive(false);
		int count = iPath.Count;
		// Copies the caller's list so later changes to it don't affect the walk.
		path = new List<TPoint>();
		for (int i = 0; i < count; i++) {
			path.Add(iPath[i]);
		}
		vA = sLevel.Map[path[0].X, path[0].Y].tr.localPosition + sLevel.Map[path[0].X, path[0].Y].lineOffSet + moveOffset;
		vB = sLevel.Map[path[1].X, path[1].Y].tr.localPosition + sLevel.Map[path[1].X, path[1].Y].lineOffSet + moveOffset;
		tr.localPosition = vA;
		timeCounter = 0f;
		count = MovedObjectsSpeed.Length;
		if (path.Count < count) {
			speed = MovedObjectsSpeed[path.Count];
		} else {
			speed = MovedObjectsSpeed[count - 1];
		}
		// Playback follows the move speed but is capped at 10, so paths of 8 or more cells animate
		// at the same rate while still moving faster.
		anim.speed = speed;
		if (anim.speed > 10f) {
			anim.speed = 10f;
		}
		pathIndex = 0;
		UpdateSpriteImage();
		Animation platformAnim = sLevel.Map[path[0].X, path[0].Y].GetComponent<Animation>();
		platformAnim.Stop();
		platformAnim.Play("move_object_fx_1");
		// Pitch is 1 at animator speed 7 and rises 0.05 per unit, so the cap of 10 gives at most
		// 1.15 and the slowest speed, 4 (a two-cell path), gives 0.85.
		float s = 1f + (anim.speed - 7f) / 20f;
		s_Audio.instance.ChangePitch(s_Audio.instance.sfx.sfx_object_move, s);
		// Birds use the first move clip and every other type the second. The clip keeps playing
		// until Finish sees no moving objects left.
		if (objType == 1 || objType == 6) {
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_move, s_Audio.instance.clips.clip_object_move[0]);
		} else {
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_object_move, s_Audio.instance.clips.clip_object_move[1]);
		}
	}

	/// <summary>
	/// Destroys the effect instance this object holds; Destroy takes effect at the end of the
	/// frame.
	/// </summary>
	private void ClearFx() {
		if (fx0 != null) {
			Destroy(fx0);
		}
	}

	/// <summary>
	/// Copies the effect child from a prefab's own s_MovingObject.fx0 onto this object, keeping the
	/// prefab's name and local position and sorting it 1 above the piece. Rebind lets the animator
	/// pick up the new child.
	/// </summary>
	private void AssignFxFromObject(GameObject iObj) {
		ClearFx();
		s_MovingObject sMovingObject = iObj.GetComponent<s_MovingObject>();
		if (sMovingObject != null && sMovingObject.fx0 != null) {
			fx0 = Instantiate(sMovingObject.fx0);
			fx0.name = sMovingObject.fx0.name;
			fx0.transform.parent = transform;
			fx0.transform.localPosition = sMovingObject.fx0.transform.localPosition;
			UpdateFxSortingOrder();
			anim.Rebind();
		}
	}

	/// <summary>
	/// Nulling the arrays stops UpdateAdditionalSpritesSortingOrder from touching renderers of the
	/// destroyed copy.
	/// </summary>
	public void ClearAdditionalSprites() {
		if (additionalSprites != null) {
			Destroy(additionalSprites);
		}
		additionalSprRends = null;
		additionalSprOrders = null;
	}

	public GameObject additionalSprites;
	private SpriteRenderer[] additionalSprRends;
	private int[] additionalSprOrders;

	/// <summary>
	/// Each child renderer's prefab order is kept as an offset from the piece. A child at order 3
	/// over a piece at 12 draws at 15, and Update re-applies the same offset whenever the piece is
	/// re-sorted.
	/// </summary>
	private void AssignAdditionalSpritesFromObject(s_Object iObj) {
		ClearAdditionalSprites();
		if (iObj.additionalSprites != null) {
			additionalSprites = Instantiate(iObj.additionalSprites);
			additionalSprites.name = iObj.additionalSprites.name;
			additionalSprites.transform.parent = transform;
			additionalSprites.transform.localPosition = iObj.additionalSprites.transform.localPosition;
			additionalSprRends = additionalSprites.GetComponentsInChildren<SpriteRenderer>();
			additionalSprOrders = new int[additionalSprRends.Length];
			for (int i = 0; i < additionalSprRends.Length; i++) {
				additionalSprOrders[i] = additionalSprRends[i].sortingOrder;
				additionalSprRends[i].sortingOrder = rend.sortingOrder + additionalSprOrders[i];
			}
		}
	}

	private void UpdateAdditionalSpritesSortingOrder() {
		if (additionalSprRends != null && additionalSprOrders != null) {
			int count = additionalSprRends.Length;
			for (int i = 0; i < count; i++) {
				additionalSprRends[i].sortingOrder = rend.sortingOrder + additionalSprOrders[i];
			}
		}
	}

	private void UpdateFxSortingOrder() {
		if (fx0 != null) {
			fx0.GetComponent<Renderer>().sortingOrder = rend.sortingOrder + 1;
		}
	}

	/// <summary>
	/// Chooses one of four directional controllers from the step pathIndex to pathIndex + 1: 0 for
	/// decreasing Y, 1 for increasing X, 2 for increasing Y, 3 for decreasing X. Only types 1, 18
	/// and 6 turn; others keep the controller set in StartMoving. The caller must keep pathIndex +
	/// 1 inside path.
	/// </summary>
	private void UpdateSpriteImage() {
		if (objType == 1) {
			if (path[pathIndex + 1].Y < path[pathIndex].Y) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[kind-1].move[0].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].X > path[pathIndex].X) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[kind-1].move[1].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].Y > path[pathIndex].Y) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[kind-1].move[2].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].X < path[pathIndex].X) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[kind-1].move[3].GetComponent<Animator>().runtimeAnimatorController;
			}
		} else if (objType == 18) {
			if (path[pathIndex + 1].Y < path[pathIndex].Y) {
				anim.runtimeAnimatorController = sPrefabs.pSnowBall_Animator.move[0].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].X > path[pathIndex].X) {
				anim.runtimeAnimatorController = sPrefabs.pSnowBall_Animator.move[1].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].Y > path[pathIndex].Y) {
				anim.runtimeAnimatorController = sPrefabs.pSnowBall_Animator.move[2].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].X < path[pathIndex].X) {
				anim.runtimeAnimatorController = sPrefabs.pSnowBall_Animator.move[3].GetComponent<Animator>().runtimeAnimatorController;
			}
		} else if (objType == 6) {
			if (path[pathIndex + 1].Y < path[pathIndex].Y) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[6].move[0].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].X > path[pathIndex].X) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[6].move[1].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].Y > path[pathIndex].Y) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[6].move[2].GetComponent<Animator>().runtimeAnimatorController;
			} else if (path[pathIndex + 1].X < path[pathIndex].X) {
				anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[6].move[3].GetComponent<Animator>().runtimeAnimatorController;
			}
		}
	}

	void Update () {
		if (!gameObject.activeSelf) {
			return;
		}
		// With speed 4 the counter reaches 1 after 0.25 s. Vector2.Lerp clamps t, so an overshoot
		// holds the piece on vB until the step is taken.
		timeCounter += Time.deltaTime * speed;
		tr.localPosition = Vector2.Lerp(vA, vB, timeCounter);
		// Any overshoot past 1 is dropped when the counter resets, so each segment starts exactly
		// at the previous cell. A piece that Finish leaves active rests at the path's end.
		if (timeCounter >= 1f && pathIndex < path.Count - 1) {
			pathIndex ++;
			// The cell just reached plays the platform effect, including the final cell before
			// Finish.
			Animation platformAnim = sLevel.Map[path[pathIndex].X, path[pathIndex].Y].GetComponent<Animation>();
			platformAnim.Stop();
			platformAnim.Play("move_object_fx_1");
			if (pathIndex < path.Count - 1) {
				UpdateSpriteImage();
				// The new segment starts where the old one ended and is re-sorted by the same rule
				// as in StartMoving, with the effect and extra sprites following.
				vA = vB;
				vB = sLevel.Map[path[pathIndex + 1].X, path[pathIndex + 1].Y].tr.localPosition + sLevel.Map[path[pathIndex + 1].X, path[pathIndex + 1].Y].lineOffSet + moveOffset;
				if (path[pathIndex + 1].Y > path[pathIndex].Y || path[pathIndex + 1].X < path[pathIndex].X) {
					Renderer nextRend = sLevel.Map[path[pathIndex + 1].X, path[pathIndex + 1].Y].sObj.sprRend;
					rend.sortingOrder = nextRend.sortingOrder + 2;
					UpdateFxSortingOrder();
					UpdateAdditionalSpritesSortingOrder();
				} else {
					Renderer curRend = sLevel.Map[path[pathIndex].X, path[pathIndex].Y].sObj.sprRend;
					rend.sortingOrder = curRend.sortingOrder + 2;
					UpdateFxSortingOrder();
					UpdateAdditionalSpritesSortingOrder();
				}
				timeCounter = 0f;
			} else {
				Finish();
			}
		}
	}

	private void Finish() {
		s_Platform platform = sLevel.Map[b.X, b.Y];
		GameObject bObjObj = platform.objObj;
		s_Object bObj = platform.sObj;
		// The destination's sprite renderer is enabled before any branch runs.
		bObj.sprRend.enabled = true;
		// Branches are tried in order and the first whose destination test holds is taken. If that
		// test holds but this piece has another type, its body does nothing and this object stays
		// active.
		if (bObjObj.activeSelf && bObj.objType == 3) {
			if (objType == 2) {
				// A nestling reaching a type-3 object spawns the match animation at the piece's
				// position, and both the target object and this piece are hidden.
				GameObject fxObj = Instantiate(sPrefabs.pNestling_Animators[kind-1].match, tr.position, Quaternion.identity);
				fxObj.transform.parent = sLevel.levObj.transform;
				fxObj.GetComponent<s_Nestling>().StartMatchAnimation(bObj);
				bObj.gameObject.SetActive(false);
				gameObject.SetActive(false);
			}
		} else if (sLevel.Map[b.X, b.Y].kind == 21) {
			if (objType == 10) {
				GameObject fxObj = Instantiate(sPrefabs.pEnergyBlock_Animator.match, tr.position, Quaternion.identity);
				fxObj.transform.parent = sLevel.Map[b.X, b.Y].tr;
				fxObj.GetComponent<s_EnergyBlock>().StartMatchAnimation();
				gameObject.SetActive(false);
			}
		} else if (sLevel.Map[b.X, b.Y].kind == 31) {
			if (objType == 11) {
				GameObject fxObj = Instantiate(sPrefabs.pSeaNestling_Animator.match, tr.position, Quaternion.identity);
				fxObj.transform.parent = sLevel.levObj.transform;
				fxObj.GetComponent<s_SeaNestling>().StartMatchAnimation(sLevel.Map[b.X, b.Y]);
				gameObject.SetActive(false);
			}
		} else if (bObjObj.activeSelf && bObj.objType == 12) {
			if (objType == 13) {
				GameObject fxObj = Instantiate(sPrefabs.pExtinguisher_Animator.match, tr.position, Quaternion.identity);
				fxObj.transform.parent = sLevel.levObj.transform;
				fxObj.GetComponent<s_Extinguisher>().StartMatchAnimation(bObj);
				gameObject.SetActive(false);
			}
		} else if (bObjObj.activeSelf && bObj.objType == 14) {
			if (objType == 15) {
				GameObject fxObj = Instantiate(sPrefabs.pShovel_Animator.match, tr.position, Quaternion.identity);
				fxObj.transform.parent = sLevel.levObj.transform;
				fxObj.GetComponent<s_Box>().StartMatchAnimation(bObj);
				bObj.gameObject.SetActive(false);
				gameObject.SetActive(false);
			}
		} else if (sLevel.Map[b.X, b.Y].boss) {
			if (objType == 16) {
				s_Game.instance.bossInstance.Feed();
				gameObject.SetActive(false);
			}
		} else if (sLevel.Map[b.X, b.Y].snowPlace) {
			if (objType == 18) {
				if (s_Game.instance.snowmanInstance != null) {
					s_Game.instance.snowmanInstance.UpgradeSnowman();
				}
				gameObject.SetActive(false);
			}
		} else {
			// No special target, so the carried object's idle animator is placed in the
			// destination by its saved index and shown at unit scale. Then lifts, matches and
			// figures are checked. A growing object being replaced first lowers the game's
			// growing-egg count.
			if (bObj.growing) {
				s_Game.instance.growEggsCount--;
			}
			bObj.AssignObject(sPrefabs.pObjectsIdleAnimators[index].gameObject);
			bObjObj.transform.localScale = new Vector2(1f,1f);
			bObjObj.SetActive(true);
			gameObject.SetActive(false);
			if (platform.lift) {
				s_Game.instance.UpdateLift(platform.pX, platform.pY);
			}
			s_Game.instance.DoMatchObjects(true, true);
			sLevel.CheckFigures();
		}
		// The move sound stops only when s_Game reports no moving objects left, so one finishing
		// piece doesn't cut off another's sound.
		if (s_Game.instance.GetMovedObjectsCount() <= 0) {
			s_Audio.instance.StopSfx(s_Audio.instance.sfx.sfx_object_move);
		}
		// The tutorial is notified after every finished path, whatever branch ran.
		s_Tutorial.CheckForTutorialAction(TTutorialAction.MovePathEnd);
	}
}
