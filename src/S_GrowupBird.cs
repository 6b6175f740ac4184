/*
 * Tells the object in map cell pX, pY that its growth finished when GrowUpEvent fires; Kill
 * destroys this object.
 */
using UnityEngine;

public class s_GrowupBird : MonoBehaviour {

	[HideInInspector]
	public int pX, pY;
	public int objType;
	public int kind;

	private s_Level sLevel;

	// Use this for initialization
	void Start () {
		sLevel = s_Level.instance;
	}

	public void GrowUpEvent () {
		sLevel.Map[pX, pY].sObj.GrowUpFinished();
	}

	public void Kill () {
		Destroy(gameObject);
	}
}
