/*
 * Redraws one award's row each time it is enabled. It reads the player's current count from
 * s_Awards, sizes a cropped progress sprite to the fraction of the top threshold reached and
 * places the two lower medal markers along it. It then picks the medal sprite, colours and value
 * text from how many thresholds the count meets.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class s_Award_Slot : MonoBehaviour 
{
	public int awardIndex = 0;
	private int awardValue = 0;
	private int bestMedal = 0;

	public SpriteRenderer awardSprRend = null;
	public Sprite[] pAwardSprites;

	public SpriteRenderer progressSprRend = null;
	public Transform[] medalsTr;

	public TextMeshPro valueText = null;
	public TextMeshPro titleText = null;
	public TextMeshPro textText = null;

	private GameObject titleObj = null;
	private GameObject textObj = null;

	public Sprite pProgressSprite = null;
	private Sprite progressSpr = null;
	private float progress = 0f;

	public Color[] titleColors = new Color[4];
	public Color[] textColors = new Color[4];
	

	/// <summary>
	/// Setting this rebuilds the fill sprite. The previously created sprite is destroyed first so
	/// one is not left behind per refresh. A rect of texture width times value is then cut from the
	/// left: width 256 and 0.5 give 128 pixels. The left-centre pivot keeps the fill anchored at
	/// its left edge.
	/// </summary>
	public float Progress
	{
		set
		{
			progress = value;
			if (progressSpr != null)
			{
				Destroy(progressSpr);
			}

			int progressSprWidth = pProgressSprite.texture.width;
			int scaledValue = (int)(((float)progressSprWidth) * progress);
			Rect rect = new Rect(0f, 0f, scaledValue, 64f);
			progressSpr = Sprite.Create(pProgressSprite.texture, rect, new Vector2(0f, 0.5f), 100f);
			progressSpr.name = "progressSprite";
			progressSprRend.sprite = progressSpr;
		}

		get
		{
			return progress;
		}
	}




    #region - FUNC -

    /// <summary>
    /// Maps each lower threshold's share of the top one onto a 2.55-unit span starting at -1.275.
    /// For award 0, 25/64 = 0.39 puts marker 0 near x = -0.288.
    /// </summary>
    private void GenerateMedalsPos() 
	{ 
		for (int i = 0; i < 2; i++)
		{
			// WORK
			float value = (float)s_Awards.values[awardIndex, i] / (float)s_Awards.values[awardIndex, 2];
			Vector3 pos = medalsTr[i].localPosition;
			medalsTr[i].localPosition = new Vector3(-1.275f + value * 2.55f - 0.009f, pos.y, pos.z);
		}
	}

	/// <summary>
	/// Shows the count against the next unmet threshold: award 3 at 250 meets 20 and 220, so it
	/// reads 250/400. At or past the top only the count shows, and award 2 always reads against 3.
	/// </summary>
	private void UpdateValueText()
	{
		int medalValue = 0;

		if (awardValue >= s_Awards.values[awardIndex, 2])
		{
			valueText.text = awardValue.ToString(); // MAX MEDAL
		}
		else 
		{
			// COUNT MEDAL VALUE
			for (int i = 0; i < 2; i++)
			{
				if (awardValue >= s_Awards.values[awardIndex, i])
				{
					medalValue = i + 1;
				}
			}
			valueText.text = awardValue + "/" + s_Awards.values[awardIndex, medalValue];
		}

		if (awardIndex == 2)
		{
			valueText.text = awardValue + "/" + 3;
		}
	}

	/// <summary>
	/// bestMedal ends as the number of thresholds met, 0 to 3, which indexes pAwardSprites and the
	/// colour arrays.
	/// </summary>
	private void UpdateMedalValueAndSprite()
	{
		bestMedal = 0; // NO MEDAL

		for (int i = 0; i < 3; i++)
		{
			if (awardValue >= s_Awards.values[awardIndex, i])
			{
				bestMedal = i + 1;
			}
		}

		// CHANGE DEFAULT SPRITE
		awardSprRend.sprite = pAwardSprites[bestMedal];
	}

	private void UpdateTextColor()
	{
		titleText.color = titleColors[bestMedal];
		textText.color = textColors[bestMedal];
		valueText.color = textColors[bestMedal];
	}

	private void UpdateAwardValue()
	{
		awardValue = s_Awards.GetAwardValue(awardIndex);
	}

    #endregion

    void OnEnable()
	{
		titleObj = titleText.gameObject;
		textObj = textText.gameObject;

		UpdateAwardValue();


		float readyMedal = ((float)awardValue / (float)s_Awards.values[awardIndex, 2]);
		// Clamped to 1 so the progress rect never exceeds the texture width.
		if (readyMedal > 1f) readyMedal = 1f;


		Progress = readyMedal;
		GenerateMedalsPos();

		UpdateMedalValueAndSprite();
		UpdateValueText();
		UpdateTextColor();


		s_Text.AssignText(titleObj, s_Text.Awards_Names[awardIndex]);
		s_Text.AssignText(textObj, s_Text.Awards_Texts[awardIndex]);

		if (awardIndex == 2)
		{
			textText.text = string.Format(textText.text, s_Awards.award2values[0, 0], s_Awards.award2values[0, 1], s_Awards.award2values[0, 2], F.ConvertSecondsToString(s_Awards.award2values[1, 0]));
		}
	}
}
