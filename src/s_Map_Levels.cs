/*
 * This builds the map's level list from the children of its children, bobs every button on a sine
 * wave and, on Start, assigns medals from s_Player.levels. Entry i of sLevObjs is treated as level
 * i, so the child order must match the saved level order. The first level whose value is 0 is the
 * current one: unless the game is finished, it is shown without a medal and the player marker is
 * moved onto it.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Map_Levels : MonoBehaviour 
{
	public GameObject playerObj;

	public List<GameObject> levObjs = new List<GameObject>();
	public List<s_Map_Lev_button> sLevObjs = new List<s_Map_Lev_button>();

	public float animSpeed = 0.1f;
	public float animRange = 1.0f;
	public float animInterval = 0.1f;

	/// <summary>
	/// Phase of the bobbing wave; it grows by deltaTime times animSpeed.
	/// </summary>
	private float timeCounter;

	// Use this for initialization
	void Start () 
	{
		GenerateLevelArray();
		UpdateLevButtons();

		timeCounter = 0.0f;
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateLevelsAnim();
	}

	// Generate Level Array
	void GenerateLevelArray()
	{
		Transform myTransform = transform;
		int n0 = myTransform.childCount;

		// Every Side
		for (int i0 = 0; i0 < n0; i0 ++) 
		{
			Transform lineT = myTransform.GetChild(i0);
			int n1 = lineT.childCount;

			// Every Line
			for (int i1 = 0; i1 < n1; i1 ++)
			{
				GameObject go = lineT.GetChild(i1).gameObject;
				// levObjs gets every grandchild but sLevObjs only those with s_Map_Lev_button, so
				// the two lists share indexes only when every grandchild has the component.
				levObjs.Add(go);
				s_Map_Lev_button sLev = go.GetComponent<s_Map_Lev_button>();
				if (sLev != null) 
				{
					sLev.startPos = go.transform.localPosition;
					sLev.tr = go.transform;
					sLevObjs.Add(sLev);
				}
			}
		}
	}

	// Update Levels Anim
	private void UpdateLevelsAnim()
	{
		int n0 = sLevObjs.Count;
		timeCounter += Time.deltaTime * animSpeed;

		// Every Level
		for (int i0 = 0; i0 < n0; i0 ++) 
		{
			if (sLevObjs[i0] != null)
			{
				// Each button's phase is shifted by its index times animInterval: with 0.1,
				// neighbours move as a travelling wave, and animRange 1 gives offsets between -1
				// and 1.
				float offsetY = Mathf.Sin(timeCounter + i0 * animInterval) * animRange;
				sLevObjs[i0].tr.localPosition = sLevObjs[i0].startPos + new Vector3(0.0f, offsetY, 0.0f);
			}
		}
	}

	// Update Lev Buttons
	public int UpdateLevButtons()
	{
		int n = s_Player.levels.Length;
		int playerLastLev = GetPlayerLastLevel();

		// If the last level has no result, the game is marked as not finished.
		if (s_Player.levels[n - 1] <= 0)
			s_Player.gameWasFinished = false;

		// Every Button
		for (int i = 0; i < n; i ++) 
		{
			s_Map_Lev_button sLevObj = sLevObjs[i];
			sLevObj.AssignMedal(s_Player.levels[i]);
		}

		if (!s_Player.gameWasFinished)
		{
			// AssignMedal(0) hides the current marker, so it is reactivated on the next line and
			// the player is attached to it.
			sLevObjs[playerLastLev].AssignMedal(0);
			levObjs[playerLastLev].SetActive(true);
			sLevObjs[playerLastLev].AssignPlayer();
		}

		playerObj.SetActive(!s_Player.gameWasFinished);

		return playerLastLev;
	}

	// Get Player Last Level
	private int GetPlayerLastLevel()
	{
		int n = s_Player.levels.Length;
		for (int i = 0; i < n; i ++) 
		{
			// For levels {3, 2, 0, 0} this returns 2; if no entry is 0, the last index is
			// returned.
			if (s_Player.levels[i] == 0) return i;
		}
		return n - 1;
	}
}
