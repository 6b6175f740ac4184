/*
 * Slides a cat in a straight line from its map cell to the neighbouring cell in the given
 * direction. It then rebuilds that cell's object as the cat and runs a match pass.
 */
using UnityEngine;

public class s_MovingCat : MonoBehaviour {

	private int kind;

	private Vector2 vA, vB;

	private s_Level sLevel;
	private s_Prefabs sPrefabs;

	private Transform tr;

	private float timeCounter;

	private float speed=2;

	private TLevelCat info;

	[HideInInspector]
	public TPoint b = new TPoint();

	public void StartMoving (int direction, int iX, int iY) {
		sLevel = s_Level.instance;
		sPrefabs = s_Prefabs.instance;

		s_Object o = sLevel.Map[iX, iY].sObj;
		kind = o.kind;
		info = o.info;

		// The target cell is the start cell plus the step offset that F.dir holds for the
		// direction.
		b.X = iX+F.dir[direction].X;
		b.Y = iY+F.dir[direction].Y;

		tr = transform;

		tr.parent = sLevel.levObj.transform;

		vA = tr.position;

		vB = sLevel.Map[b.X, b.Y].sObj.tr.position;

		timeCounter = 0;

		gameObject.SetActive(true);

		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_cat_move);
	}
	
	// Update is called once per frame
	void Update () {
		// At speed 2 the move takes half a second; Vector2.Lerp clamps, so overshooting 1 still
		// lands exactly on the target.
		timeCounter += Time.deltaTime*speed;
		transform.position = Vector2.Lerp(vA, vB, timeCounter);
		if (timeCounter >= 1) {
			Finish();
		}
	}

	private void Finish () {
		GameObject newObj = sLevel.Map[b.X, b.Y].objObj;
		s_Object sObj = newObj.GetComponent<s_Object>();
		sObj.AssignObject(sPrefabs.pObjectsIdleAnimators[15+kind].gameObject);
		sObj.small = false;
		sObj.growing = false;
		sObj.info = info;
		sObj.AssignBubble();

		newObj.SetActive(true);

		Destroy(gameObject);

		s_Game.instance.DoMatchObjects(false);
	}
}
