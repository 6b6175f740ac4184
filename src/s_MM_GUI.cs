/*
 * This is the main menu's GUI root: Start registers it as the shared instance, gives the three
 * menu buttons their caption keys and activates the one logo that matches the language.
 * FinishShowAnimEvent switches to the idle animation, clears the menu fade flag and, if no profile
 * is saved, opens the profile chooser and name entry. s_Input_Menu reaches the profile list
 * through instance.chooseProfile.
 */
using UnityEngine;

public class s_MM_GUI : MonoBehaviour
{
	public static s_MM_GUI instance = null;

	public Animation anim;
	public GameObject optionsObj;
	public s_ChooseProfile chooseProfile;
	public s_EnterName enterName;
	public GameObject welcomeMessage;
	public s_Button startButtonObj;
	public s_Button optionsButtonObj;
	public s_Button exitButtonObj;
	public GameObject logotip_en;
	public GameObject logotip_ru;
	public GameObject logotip_de;

	private void Start()
	{
		instance = this;
		// Each button gets its caption key from s_Text and this GameObject.
		startButtonObj.AssignButton(s_Text.MM_Start_button, gameObject);
		optionsButtonObj.AssignButton(s_Text.MM_Options_button, gameObject);
		exitButtonObj.AssignButton(s_Text.MM_Exit_button, gameObject);
		ChooseLogotipLanguage();

		if (s_Award_New.instance != null) s_Award_New.instance.UpdateParent();
	}

	// Finish Show Anim Event
	public void FinishShowAnimEvent()
	{
		anim.Play("mm_gui_idle");
		// Clearing the flag here ends the fade state that s_MM_Fade sets in its Start.
		s_Common.isMMFadeNow = (int)TFadeNow.Off;

		// Welcome
		if (s_SaveData.GetProfilesCount() <= 0)
		{
			chooseProfile.Open();
			enterName.Open();
		}
	}

	// Choose Logotip Language
	void ChooseLogotipLanguage()
	{
		// An empty debugLanguage follows the system language; "ru" or "de" forces that logo, and
		// any other value gives English. Every branch leaves exactly one logo active.
		if (s_Common.debugLanguage == string.Empty)
		{
			if (Application.systemLanguage == SystemLanguage.Russian)
			{
				logotip_en.SetActive(false);
				logotip_ru.SetActive(true);
				logotip_de.SetActive(false);
			}
			else
				if (Application.systemLanguage == SystemLanguage.German)
			{
				logotip_en.SetActive(false);
				logotip_ru.SetActive(false);
				logotip_de.SetActive(true);
			}
			else
			{
				logotip_en.SetActive(true);
				logotip_ru.SetActive(false);
				logotip_de.SetActive(false);
			}
		} else if (s_Common.debugLanguage == "ru")
		{
			logotip_en.SetActive(false);
			logotip_ru.SetActive(true);
			logotip_de.SetActive(false);
		}
		else if (s_Common.debugLanguage == "de")
		{
			logotip_en.SetActive(false);
			logotip_ru.SetActive(false);
			logotip_de.SetActive(true);
		}
		else
		{
			logotip_en.SetActive(true);
			logotip_ru.SetActive(false);
			logotip_de.SetActive(false);
		}
	}
}
