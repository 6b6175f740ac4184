/*
 * Each frame this moves the custom cursor to the mouse, raycasts through the pointer and sends
 * hover and Fire1 clicks to what it hits: buttons, trackbars and checkboxes by tag, otherwise the
 * nearest visible level button on the map. Level buttons are found by distance from the hit point
 * to each active entry in the lists of the s_Map_Levels on the same object, which that component
 * fills in its Start. s_Map_Lev_button.overLevButton is reset every frame and set again only by a
 * lit button, so each button's LateUpdate hides its panel once the pointer leaves. A click over
 * nothing interactive may close the options window.
 */
using UnityEngine;

public class s_Input_Map : MonoBehaviour
{
	private s_Map_Levels sLev = null;
	/// <summary>
	/// Largest distance, in world units, at which the nearest level button still counts as under
	/// the mouse.
	/// </summary>
	public float nearestMinValue = 0.45f;

	// Use this for initialization
	void Start () 
	{
		// The level lists read in GetNearestLevelButtonByMousePos come from this component.
		sLev = GetComponent<s_Map_Levels>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateInput();
	}

	// Update Input
	void UpdateInput()
	{
		bool isMouseOverCaption = true;
		// The added z of 9.4 converts the screen point at that depth in front of the camera, which
		// places the cursor on that plane.
		Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0.0f, 0.0f, 9.4f));
		s_Cursor.instance.UpdatePosition(mPos);

		// Mouse Hover
		RaycastHit[] hits;
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		hits = Physics.RaycastAll(r);
		// Reset before the raycast: only a hovered button's LightUp sets it again, so with nothing
		// hovered every button's LateUpdate sees a mismatch and hides its panel.
		s_Map_Lev_button.overLevButton = -1;

		// A hit tagged Options marks the options window as under the pointer, so a click on it
		// does not close it below.
		bool isOptionsWindowFound = false;
		// RaycastAll returns hits in no guaranteed order, so when elements overlap, which one a
		// break stops at depends on that order.
		foreach (RaycastHit hit in hits)
		{
			Transform t = hit.transform;
			if (t != null)
			{
				if (t.CompareTag("Options")) isOptionsWindowFound = true;

				// Check Buttons
				if (t.CompareTag("Button"))
				{
					isMouseOverCaption = false;

					s_Button sButton = t.GetComponent<s_Button>();
					sButton.LightUp();
					if (Input.GetButtonDown("Fire1"))
					{
						sButton.OnClick();
					}
					// continue keeps scanning, so other buttons on the same ray light up and can
					// be clicked too.
					continue;
				}
				else if (t.CompareTag("Trackbar"))
				{
					// Trackbar
					isMouseOverCaption = false;

					s_TrackBar sTrackBar = hit.collider.GetComponent<s_TrackBar>();
					sTrackBar.UpdateMouse(hit.point);
					// break ends the scan, so nothing behind the trackbar reacts this frame.
					break;
				}
				else if (t.CompareTag("VerticalTrackbar"))
				{
					// Vertical Trackbar
					isMouseOverCaption = false;

					s_VerticalTrackBar sTrackBar = hit.collider.GetComponent<s_VerticalTrackBar>();
					sTrackBar.UpdateMouse(hit.point);
					continue;
				}
				else if (t.CompareTag("Checkbox"))
				{
					// Checkbox
					isMouseOverCaption = false;

					s_CheckBox sCheckBox = t.GetComponentInParent<s_CheckBox>();
					sCheckBox.LightUp();
					if (Input.GetButtonDown("Fire1"))
					{
						hit.collider.GetComponentInParent<s_CheckBox>().OnClick();
					}
					break;
				}

				// Check Levels
				if (s_Common.CheckMouseBlock())
				{
					s_Map_Lev_button sLevButton = null;
					// The casts to Vector2 drop z, so only x and y distance decide the nearest
					// button.
					sLevButton = GetNearestLevelButtonByMousePos((Vector2)hit.point);
					// Hover and click each need their own tutorial permission, so the tutorial can
					// allow highlighting while still blocking the click.
					if (sLevButton != null && s_Tutorial.CheckForTutorialAction(TTutorialAction.LevelOver))
					{
						sLevButton.LightUp((Vector2)hit.point);
						if (Input.GetButtonDown("Fire1") && s_Tutorial.CheckForTutorialAction(TTutorialAction.MapLevelClick))
						{
							sLevButton.OnClick();
						}
					}
				}
			}
		}

		// This runs once after the hit loop, so it also applies when the ray hits nothing.
		if (isMouseOverCaption)
		{
			s_Button.lastOverButtonHash = 0;

			if (Input.GetButtonDown("Fire1"))
			{
				// Check if Options window is on
				if (!isOptionsWindowFound && s_Options.instance != null && s_Options.instance.gameObject.activeSelf && 
				    s_Common.CheckMouseBlock(TCheckMouseBlock.Options) && s_Common.isOptionsNow == (int)TOptionsNow.On)
				{
						s_Options.instance.Close();
				}

				// Checked on every click that reaches this point; while a tutorial runs, a
				// permitted Click action ends the frame's handling here.
				bool isTutorialAction = s_Tutorial.CheckForTutorialAction(TTutorialAction.Click);
				// Each click is offered to the tutorial as its Click action.
				if (isTutorialAction && s_Common.isTutorialNow > 0) return;
			}
		}
	}

	// Get Nearest Level Button By Mouse Pos
	public s_Map_Lev_button GetNearestLevelButtonByMousePos(Vector2 v)
	{
		s_Map_Lev_button sLevButton = null;
		int pSize = sLev.sLevObjs.Count;
		// minDist starts high, so the first active button's distance becomes the first minimum.
		float d, minDist = 777.0f;
		for (int i = 0; i < pSize; i ++) 
		{
			// Hidden buttons, such as those AssignMedal disabled for having no medal, are skipped.
			if (sLev.levObjs[i].activeSelf)
			{
				d = Vector2.Distance(v, sLev.sLevObjs[i].tr.position);
				if (d < minDist) 
				{
					minDist = d;

					// Tracks the overall minimum but picks a button only under the threshold: with
					// distances 0.6 then 0.3 and a threshold of 0.45, the second is returned; if
					// all distances are 0.45 or more, the result is null.
					if (minDist < nearestMinValue) sLevButton = sLev.sLevObjs[i];
				}
			}
		}
		return sLevButton;
	}
}
