using UnityEngine;

/// <summary>
/// One fireworks rocket. It flies cell by cell from the bonus cell along F.dir[direction-1] (1 up,
/// 2 right, 3 down, 4 left on the grid), hits every active object on the cells it passes, and is
/// destroyed when the next cell is off the board.
/// </summary>
public class s_Bonus2_rocket : MonoBehaviour {

	// Cells per second.
	public float speed = 8f;
	// The colour of this rocket prefab (1 to 6), handed on to the objects it hits.
	public int color;

	private TPoint pos;
	private TPoint dir;

	private Vector3 A;
	private Vector3 B;
	private float timeCounter;

	private Transform tr;
	private s_Level slevel;

	public void StartFlying(TPoint iPos, int iDirection)
	{
		slevel = s_Level.instance;
		tr = transform;
		pos = iPos;
		dir = F.dir[iDirection-1];

		B = slevel.Map[pos.X,pos.Y].tr.position;
		tr.position = B;

		gameObject.SetActive(true);
		NextCell();
	}

	/// <summary>
	/// Aims at the next cell, or destroys the rocket when that cell is not on the board.
	/// </summary>
	private void NextCell()
	{
		pos = pos+dir;
		if (pos.X<1 || pos.X>slevel.width-2 || pos.Y<1 || pos.Y>slevel.height-2 || slevel.Map[pos.X,pos.Y]==null)
		{
			Destroy(gameObject);
			return;
		}

		A = B;
		B = slevel.Map[pos.X,pos.Y].tr.position;
		timeCounter = 0f;

		Vector3 diff = B-A;
		diff.Normalize();
		float angle = Mathf.Atan2(diff.y,diff.x)*Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(tr.rotation.eulerAngles.x,tr.rotation.eulerAngles.y,angle-90);
	}

	void Update ()
	{
		timeCounter+=Time.deltaTime*speed;
		if (timeCounter>=1)
		{
			tr.position = B;
			if (slevel.ObjectCreatedAndActive(pos.X,pos.Y))
			{
				slevel.Map[pos.X,pos.Y].sObj.Kill("rocket",color);
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_fireworks_target);
			}
			NextCell();
		}
		else
		{
			tr.position = Vector3.Lerp(A,B,timeCounter);
		}
	}
}
