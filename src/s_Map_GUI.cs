/*
 * When the map starts, this registers as the shared instance, sets the title text and, if an
 * s_Award_New instance exists, lets it update its parent.
 */
using UnityEngine;

public class s_Map_GUI : MonoBehaviour
{
	public static s_Map_GUI instance;

	public GameObject optionsObj;
	public s_Awards sAwards;
	public GameObject titleTxtObj;


	// Use this for initialization
	private void Start ()
	{
		instance = this;
		s_Text.AssignText(titleTxtObj, s_Text.Map_Title);

		if (s_Award_New.instance != null) s_Award_New.instance.UpdateParent();
	}
}
