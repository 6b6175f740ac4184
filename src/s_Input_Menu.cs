/*
 * This is the main menu's input handler: each frame it moves the cursor, clears the profile list
 * highlights, raycasts through the pointer and sends hover and Fire1 clicks by tag to buttons,
 * trackbars, checkboxes, the profile list and the welcome panel. Because the highlights are
 * cleared first, only lines that UpdateCursorOverNames marks again this frame stay lit. A click
 * that lands on no button, trackbar or checkbox may close the open options window.
 */
using UnityEngine;

public class s_Input_Menu : MonoBehaviour
{
	// Update is called once per frame
	void Update () 
	{
		bool isMouseOverCaption = true;

		Vector3 mPos = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0.0f, 0.0f, 9.4f));
		s_Cursor.instance.UpdatePosition(mPos);
		// Must run before the raycast loop, or a line highlighted in an earlier frame would stay
		// lit after the pointer moves away.
		s_MM_GUI.instance.chooseProfile.ResetAllHilightedLines();

		// Mouse Hover
		RaycastHit[] hits;
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		hits = Physics.RaycastAll(r);

		bool isOptionsWindowFound = false;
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
					// LightUp's result decides the scan: true stops at this button, false lets
					// buttons behind it react as well.
					bool isSkip = sButton.LightUp();
					if (Input.GetButtonDown("Fire1"))
					{
						sButton.OnClick();
					}
					if (isSkip) break;
					else continue;
				}
				else if (t.CompareTag("Trackbar"))
				{
					// Trackbar
					isMouseOverCaption = false;

					s_TrackBar sTrackBar = hit.collider.GetComponent<s_TrackBar>();
					sTrackBar.UpdateMouse(hit.point);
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
				else if (t.CompareTag("ChooseProfile"))
				{
					// Choose Profile
					t.GetComponent<s_ChooseProfile>().UpdateCursorOverNames(hit.point);
					continue;
				}
				else if (t.CompareTag("WelcomePanel"))
				{
					// Welcome message
					s_WelcomeMessage sWelMes = t.GetComponent<s_WelcomeMessage>();
					sWelMes.LightUp();
					// The welcome panel takes a click only when s_Common.CheckMouseBlock() also
					// allows it.
					if (Input.GetButtonDown("Fire1") && s_Common.CheckMouseBlock())
					{
						sWelMes.OnClick();
					}
					continue;
				}
			}
		}

		if (isMouseOverCaption)
		{
			s_Button.lastOverButtonHash = 0;

			if (Input.GetButtonDown("Fire1"))
			{
				// Check if Options window is on
				if (!isOptionsWindowFound && s_Options.instance != null && s_Options.instance.gameObject.activeSelf && 
				    s_Common.CheckMouseBlock(TCheckMouseBlock.Options) && s_Common.isOptionsNow == (int)TOptionsNow.On)
				{
						// Closes only when the click missed the options window, the window object
						// is active, and the shared flags report options as open.
						s_Options.instance.Close();
				}
			}
		}
	}
}
