/*
 * Shows one newly earned award medal as a popup. Init picks the medal icon, colours and texts,
 * then parents the object under the current scene's GUI root. The object survives scene loads.
 * FinishEvent clears s_Common.isNewAwardNow, asks s_Awards for the next pending medal and destroys
 * itself, so medals earned together appear one after another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;


public class s_Award_New : MonoBehaviour 
{
	public Vector3 startPos = Vector3.zero;
	public SpriteRenderer icon = null;
	public TextMeshPro titleText = null;
	public TextMeshPro textText = null;
	public TextMeshPro valueText = null;
	public TAwardIconSprite[] pIcons = null;

	public Color[] titleColors = new Color[4];
	public Color[] textColors = new Color[4];

	private GameObject titleObj = null;
	private GameObject textObj = null;

	private int awardIndex = 0;
	private int medalIndex = 0;
	private string value = "--";

	public static s_Award_New instance = null;


	/// <summary>
	/// iMedal is 1-based (1 to 3, as s_Awards.NewAward passes it). It indexes both the icon's
	/// medals array and the four-entry colour arrays.
	/// </summary>
	public void Init(int iAward, int iMedal, string iValue)
	{
		instance = this;

		awardIndex = iAward;
		medalIndex = iMedal;
		value = iValue;

		titleObj = titleText.gameObject;
		textObj = textText.gameObject;

		icon.sprite = pIcons[awardIndex].medals[medalIndex];

		UpdateTextColor();

		s_Text.AssignText(titleObj, s_Text.Awards_Names[awardIndex]);
		s_Text.AssignText(textObj, s_Text.Awards_Texts[awardIndex]);

		valueText.text = value;

		// Award 2's text is used as a format string and filled with the three level-time
		// thresholds and the formatted time limit, so this must run after AssignText sets the
		// text.
		if (awardIndex == 2)
		{
			textText.text = string.Format(textText.text, s_Awards.award2values[0, 0], s_Awards.award2values[0, 1], s_Awards.award2values[0, 2], F.ConvertSecondsToString(s_Awards.award2values[1, 0]));
		}

		UpdateParent();
	}

    private void Start () 
	{
        DontDestroyOnLoad(this.gameObject);
	}

	public void FinishEvent()
	{
		s_Common.isNewAwardNow = 0;
		// Destroy takes effect at frame end, so passing this object as the prefab clones a
		// still-live popup for the next medal.
		s_Awards.CheckForNewAwards(this.gameObject);

        Destroy(this.gameObject);
	}

	private void UpdateTextColor()
	{
		titleText.color = titleColors[medalIndex];
		textText.color = textColors[medalIndex];
		valueText.color = textColors[medalIndex];
	}



	public void UpdateParent()
	{
		// In the Map or MainMenu scene with no GUI instance the parent is left as it was; in any
		// other scene the popup is unparented.
		string scnName = SceneManager.GetActiveScene().name;

		if (scnName == "Map")
		{
			if (s_Map_GUI.instance != null)
            {
                ApplyParent(s_Map_GUI.instance.transform);
            }
		}
		else if (scnName == "MainMenu")
		{
            if (s_MM_GUI.instance != null)
            {
                ApplyParent(s_MM_GUI.instance.transform);
            }
        }
		else 
        {
            ApplyParent(null);
        }
    }

    public void ApplyParent(Transform iParentTr)
    {
        // PARENT
        transform.parent = iParentTr;

        // SET POSITION
        transform.localPosition = startPos;

        // SET ROTATION
        transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
