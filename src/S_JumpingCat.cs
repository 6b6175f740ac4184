/*
 * Animates a cat jumping along a curved arc from one map cell to another, then turns the target
 * cell's object into that cat. StartAnimation copies the source object's data and sets up the arc.
 * DoJumpEvent raises the draw order and starts stage 1 in Update. At the end of the arc, Finish
 * rebuilds the target and runs a match pass, and stage 2 waits before destroying the object.
 */
using UnityEngine;

public class s_JumpingCat : MonoBehaviour {

	private int objType;
	private int kind;
	private int index;

	private Vector3 A, B, C;

	private float timeCounter;
	private int animStage;

	[HideInInspector]
	public TPoint target = new TPoint();
	public ParticleSystem fx0;
	public ParticleSystem fx1;
	public ParticleSystem fx2;


	private float speed=2;
	
	private s_Level sLevel;
	private s_Prefabs sPrefabs;

	private Transform tr;
	Renderer rend;
	private TLevelCat info;

	public void StartAnimation (TPoint iA, TPoint iB) {
		target = iB;

		sLevel = s_Level.instance;
		sPrefabs = s_Prefabs.instance;

		rend = GetComponent<SpriteRenderer>();

		tr = transform;

		s_Object o = sLevel.Map[iA.X, iA.Y].sObj;
		objType = o.objType;
		kind = o.kind;
		index = o.index;
		info = o.info;

		A = tr.position;
		C = sLevel.Map[iB.X, iB.Y].sObj.tr.position;

		// The control point is the midpoint lifted 5 units, which bends the path upward.
		B = Vector3.Lerp(A, C, 0.5f) + new Vector3(0, 5, 0);

		int sortOrder = o.sprRend.sortingOrder;
		// Until the jump starts, the cat draws just under the source object, with its effects one
		// step lower.
		rend.sortingOrder = sortOrder-1;

		if (fx0 != null) {
			fx0.GetComponent<Renderer>().sortingOrder = sortOrder-2;
		}
		if (fx1 != null) {
			fx1.GetComponent<Renderer>().sortingOrder = sortOrder-2;
		}
		if (fx2 != null) {
			fx2.GetComponent<Renderer>().sortingOrder = sortOrder-2;
		}

		timeCounter = 0;

		gameObject.SetActive(true);

		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_cat_jump);

		s_Player.jumpCats += 1;
		s_Game_GUI.instance.UpdatePanelTask1(false);
	}

	public void DoJumpEvent () {
		rend.sortingOrder = 5005;
		if (fx0 != null) {
			fx0.GetComponent<Renderer>().sortingOrder = 5004;
		}
		if (fx1 != null) {
			fx1.GetComponent<Renderer>().sortingOrder = 5004;
		}
		if (fx2 != null) {
			fx2.GetComponent<Renderer>().sortingOrder = 5003;
		}

		animStage = 1;
	}

	// Update is called once per frame
	void Update () {
		switch (animStage) {
		case 1:
			if (timeCounter >= 1) {
				if (fx0 != null) {
					fx0.Stop();
				}
				if (fx1 != null) {
					fx1.Stop();
				}
				if (fx2 != null) {
					fx2.Stop();
				}
				animStage = 2;
				// Stage 2 counts 12 down at 5 per second, keeping the object about 2.4 seconds so
				// the stopped particles can finish.
				timeCounter = 12;
				Finish ();
			} else {
				// At speed 2 the counter gains 1.6 per second, so the arc takes about 0.625
				// seconds.
				timeCounter += Time.deltaTime*0.8f*speed;
				tr.position = F.AS_BezierCurve(A, B, C, timeCounter);
			}
			break;
		case 2:
			if (timeCounter > 0) {
				timeCounter -= Time.deltaTime*5;
			} else {
				animStage = 3;
				Destroy(gameObject);
			}
			break;
		}
	}

	private void Finish () {


		GameObject newObj = sLevel.Map[target.X, target.Y].objObj;

		s_Object sObj = sLevel.Map[target.X, target.Y].sObj;
		// The target leaves the growing state here, so the game's pending egg count drops by one.
		if (sObj.growing) {
			s_Game.instance.growEggsCount--;
		}
		sObj.jumpStage = 0;
		sObj.AssignObject(sPrefabs.pObjectsIdleAnimators[15+kind].gameObject);
		newObj.transform.localScale = new Vector2(1, 1);
		sObj.info = info;
		sObj.small = false;
		sObj.growing = false;
		sObj.AssignBubble();

		newObj.SetActive(true);

		rend.enabled = false;

		s_Game.instance.DoMatchObjects(false);
	}
}
