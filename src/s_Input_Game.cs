/*
 * Routes mouse input for a level each frame. In edit mode EditorInput adds or removes objects on
 * the nearest platform. Otherwise UpdateInput serves UI controls under the cursor, and
 * UpdateLevelMapInput then highlights and clicks the nearest enabled platform. Both
 * nearest-platform searches return a platform only if it lies within nearestMinValue world units.
 * Start must run first, since the grid search reads the s_Level on this object.
 */
using UnityEngine;

public class s_Input_Game : MonoBehaviour
{
	private s_Level sLev;
	public float nearestMinValue = 0.45f;

	void Start()
	{
		sLev = GetComponent<s_Level>();
	}

	void UpdateLevelMapInput(Vector2 v)
	{
		if (s_Common.CheckMouseBlock( TCheckMouseBlock.Game ))
		{
			s_Platform sPlat = GetNearestPlatformByMousePos( Camera.main.ScreenToWorldPoint( Input.mousePosition ) );
            
			if (sPlat != null)
			{
				// When the tutorial allows hovering this platform, it lights, forces its object's
				// bubble, shows the path to it, and is clicked on Fire1.
				if (s_Tutorial.CheckForTutorialAction( TTutorialAction.LevelOver, sPlat ))
				{
					sPlat.DoLight();
					sPlat.ForceBubble();
					s_Game.instance.CheckShowPath( sPlat.pX, sPlat.pY );
					if (Input.GetButtonDown( "Fire1" ))
					{
						sPlat.OnClick();
					}
				}
			}
			else
			{
				// Off every platform, any path preview is cleared.
				s_ShowPath.instance.ClearPath();
			}
		}
	}


	void UpdateInput()
	{
		bool noOverMouseButton = true;
		Vector2 v = Camera.main.ScreenToWorldPoint( Input.mousePosition );

		s_Cursor.instance.UpdatePosition( v );
		RaycastHit2D[] hit;
		hit = Physics2D.RaycastAll( v, Vector2.zero );

		bool isOptionsAvailable = false;

		// An Options hit only sets a flag and scanning continues; the first Button, Trackbar or
		// Checkbox hit ends the loop.
		foreach (RaycastHit2D h in hit)
		{
			Transform tr = h.transform;
			if (tr != null)
			{
				if (tr.CompareTag( "Options" ))
				{
					isOptionsAvailable = true;
				}

				if (tr.CompareTag( "Button" ))
				{
					noOverMouseButton = false;
					var sButton = tr.GetComponent<s_Button>();
					sButton.LightUp();
					if (Input.GetButtonDown( "Fire1" ))
					{
						sButton.OnClick();
					}
					break;
				}

				if (tr.CompareTag( "Trackbar" ))
				{
					noOverMouseButton = false;
					var sTb = h.collider.GetComponent<s_TrackBar>();
					// Trackbars get the world hit point every frame, with no Fire1 check.
					sTb.UpdateMouse( h.point );
					break;
				}

				if (tr.CompareTag( "Checkbox" ))
				{
					noOverMouseButton = false;
					var sCb = tr.GetComponentInParent<s_CheckBox>();
					sCb.LightUp();
					if (Input.GetButtonDown( "Fire1" ))
					{
						var sCbb = h.collider.GetComponentInParent<s_CheckBox>();
						sCbb.OnClick();
					}
					break;
				}
			}
		}

		// A click outside every control closes the open options panel unless it hit the Options
		// area; if an active tutorial accepts the click, the map skips this frame.
		if (noOverMouseButton == true)
		{
			s_Button.lastOverButtonHash = 0;

			if (Input.GetButtonDown( "Fire1" ))
			{
				if (isOptionsAvailable == false)
				{
					if (s_Options.instance != null && s_Options.instance.gameObject.activeSelf == true)
					{
						if (s_Common.CheckMouseBlock( TCheckMouseBlock.Options ) && s_Common.isOptionsNow == (int)TOptionsNow.On)
						{
							s_Options.instance.Close();
						}
					}
				}

				if (s_Tutorial.CheckForTutorialAction( TTutorialAction.Click )     &&     s_Common.isTutorialNow > 0) { return; }
			}
		}

		UpdateLevelMapInput( v );
	}

	void Update()
	{
		if (s_Common.editLevelMode)
		{
			EditorInput();
		}
		else
		{
			UpdateInput();
		}
	}

	public s_Platform GetNearestPlatformByMousePos(Vector2 v)
	{
		s_Platform sPlat = null;
		float minDist = 777f;
		int w = sLev.width;
		int h = sLev.height;

		// Border cells are skipped. minDist starts at 777, and a platform is kept only if it beats
		// minDist and is under nearestMinValue. Example with 0.45: distances 0.6 then 0.3 keep the
		// second platform.
		for (int i = 1; i < w - 1; i++)
		{
			for (int j = 1; j < h - 1; j++)
			{
				if (sLev.PlatformCreatedAndEnabled( i, j ))
				{
					float d = Vector2.Distance( v, sLev.Map[i, j].tr.position );
					if (d < minDist)
					{
						minDist = d;
						if (minDist < nearestMinValue)
						{
							sPlat = sLev.Map[i, j];
						}
					}
				}
			}
		}
		return sPlat;
	}

	public Transform EditorGetNearestPlatformByMousePos(Vector2 v)
	{
		Transform plTr = null;
		float minDist = 777f;
		// Same distance rule, but applied over child transforms tagged Platform instead of the
		// level grid.
		Transform[] trs = GetComponentsInChildren<Transform>();

		foreach (Transform tr in trs)
		{
			if (tr.tag == "Platform")
			{
				float d = Vector2.Distance( v, tr.position );
				if (d < minDist)
				{
					minDist = d;
					if (minDist < nearestMinValue)
					{
						plTr = tr;
					}
				}
			}
		}
		return plTr;
	}

	public void EditorInput()
	{
		if (Input.GetButtonDown( "Fire1" ))
		{
			Transform tr = EditorGetNearestPlatformByMousePos( Camera.main.ScreenToWorldPoint( Input.mousePosition ) );
			if (tr != null)
			{
				SpriteRenderer sprRend = tr.GetComponent<SpriteRenderer>();
				if (sprRend != null && sprRend.enabled == true)
				{
					s_Platform sPlat = tr.GetComponent<s_Platform>();
					if (sPlat != null && sPlat.objObj != null)
					{
						int prefIndex = s_Editor.objIndex;
						int pl_index = sPlat.sObj.index;
						int oldObjType = sPlat.sObj.objType;

						// The same prefab index on a visible object removes it, clearing effects
						// and bubble; an objType of 14 also restores a random ground sprite and
						// the normal light.
						if (prefIndex == pl_index && sPlat.objObj.activeSelf == true)
						{
							sPlat.sObj.ClearFx();
							sPlat.sObj.ClearBubble();
							sPlat.objObj.SetActive( false );

                            if (oldObjType == 14)
                            {
                                int spritesCount = sLev.pGroundSprites.Length;
                                sPlat.sprRend.sprite = sLev.pGroundSprites[Random.Range(0, spritesCount)];
                                sPlat.pLight = s_Editor.plLightObj;
                            }
                        }
                        else
                        {
							// Indices 99 and 98 take the editor's random-bird prefabs; any other
							// index selects from pObjectsIdleAnimators.
							if (prefIndex == 99)
							{
								sPlat.sObj.AssignObject( s_EditorPrefabs.instance.pRandomBird );
							}
							else if (prefIndex == 98)
							{
								sPlat.sObj.AssignObject( s_EditorPrefabs.instance.pRandomBird_bounded );
							}
							else
							{
								sPlat.sObj.AssignObject( s_Prefabs.instance.pObjectsIdleAnimators[prefIndex].gameObject );
							}
							sPlat.objObj.SetActive( true );
                            
							// Switching to objType 14 sets pGroundForBox and the crater light;
							// switching away from 14 restores a random ground sprite and the
							// normal light.
							if (sPlat.sObj.objType == 14)
                            {
                                sPlat.sprRend.sprite = sLev.pGroundForBox;
                                sPlat.pLight = s_Editor.plCraterLightObj;
                            }
                            else if (oldObjType == 14)
                            {
                                int spritesCount = sLev.pGroundSprites.Length;
                                sPlat.sprRend.sprite = sLev.pGroundSprites[Random.Range(0, spritesCount)];
                                sPlat.pLight = s_Editor.plLightObj;
							}
						}
					}
				}
			}
		}
		else if (Input.GetButtonDown( "Fire2" ))
		{
			Transform tr = EditorGetNearestPlatformByMousePos( Camera.main.ScreenToWorldPoint( Input.mousePosition ) );
			if (tr != null)
			{
				s_Editor.PlatformClick( tr );
			}
		}
	}
}
