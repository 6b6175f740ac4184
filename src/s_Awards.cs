/*
 * Holds award thresholds and the lookup of the player's counts, grants new medals one tier at a
 * time, and drives the awards panel state. CheckForNewAwards finds the first award with an
 * unclaimed tier, and NewAward spawns the popup and records the medal in s_Player.awards. The
 * popup's FinishEvent calls back here, so pending tiers chain. s_Common.isAwardsNow is 1 while
 * animating, 2 when open and 0 when closed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;


public class s_Awards : MonoBehaviour 
{
	public Transform slotsTR = null;
	public Animation anim = null;
	public s_VerticalTrackBar sVertTb = null;
	public GameObject titleObj = null;

	// VALUES [NAME][GOLD][AWARD][TOTAL] - [1][2][3]
	public static int[,] values = new int[,]{{25,45,64}, 	// Боссы
											 {1,2,4}, 		// Жемчуга
											 {1,2,3}, 		// Искрящиеся жемчуга
											 {20,220,400}, 	// Бомбы
											 {7,15,30}, 	// Максимальная комбинация
											 {15,100,400}, 	// Комбинация из 4-х свечений
											 {5,15,30}, 	// Комбинация из 5-х свечений
											 {70,200,450}, 	// Блоки
											 {100,1100,2200}, 	// Невылупившиеся свечения
											 {11,50,85}}; 	// Головы петуха


	public static int[,] award2values = new int[2,3]{ {14,25,39}, 	// ВРЕМЯ НА ВЫПОЛНЕНИЕ УРОВНЕЙ
												 	  {90,90,90}}; 	// МАКСИМАЛЬНОЕ ВРЕМЯ

	/// <summary>
	/// Returns the lowest 0-based tier that is met and not yet recorded, or -1; s_Player.awards
	/// holds the count of granted tiers. For a count of 250 against 20/220/400 with nothing stored,
	/// this returns 0, then 1 once 1 is stored, then -1.
	/// </summary>
	private static int CheckForAward(int iAward)
	{
		int res = -1;

		for (int i = 0; i < 3; i++)
		{
			if (GetAwardValue(iAward) >= values[iAward, i] && s_Player.awards[iAward] <= i)
			{
				res = i;
				break;
			}
		}

		return res;
	}


    #region - CHECK AND NEW AWARDS -

	public static void CheckForNewAwards(GameObject prefab = null)
	{
		// The flag keeps a second popup from starting while one is on screen.
		if (s_Common.isNewAwardNow == 0)
		{
			int iMedal = -1;

			// CHECK NEW AWARDS
			for (int i = 0; i < 9; i++)
			{
				iMedal = CheckForAward(i);
				if (iMedal != -1)
				{
					if (prefab == null) 
						prefab = s_Common.instance.pNewAward;

					if (prefab != null)
					{
						// ONE NEW AWARD
						NewAward(prefab, i, iMedal + 1);
						break;
					}
				}
			}
		}
	}


	public static void NewAward(GameObject prefab, int iAward, int iMedal)
	{
		// NEW AWARD
		s_Common.isNewAwardNow = 1;

		// CREATE NEW PREFAB
        GameObject newAward = Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
        newAward.name = "NewAward";

		// INIT NEW AWARD
		s_Award_New awN = newAward.GetComponent<s_Award_New>();
		// The shown value is the threshold of the medal just earned; iMedal is 1-based, hence the
		// minus one.
		string iValue = values[iAward, iMedal - 1].ToString();
		awN.Init(iAward, iMedal, iValue);

		// APPLY NEW AWARD
		s_Player.awards[iAward] = iMedal;
	}

    #endregion

    // VALUES //
    public static int GetAwardValue(int iAward)
	{
		int value = 0;

		// Any index not listed returns 0.
		switch (iAward)
		{
			case 0: value = s_Player.GetLevelsAwards(2); break;

            case 1: value = s_Player.GetOpenedPlanetsCount(); break;

            case 2: 
				value = 0; // AWARD 3 IS DYNAMIC SO WE NEED TO CHECK THIS 
				// Counts levels whose recorded time is within award2values row 1. Times 80, 95 and
				// 60 against 90 give 2.
				for (int i = 0, count = s_Player.award_LevelsTime.Length; i < count; i++)
				{
					if (s_Player.award_LevelsTime[i] <= award2values[1,i])
					{
						value++;
					}
				}
				break;

            case 3: value = s_Player.award_BirdsWereBurned; break;

            case 4: value = s_Player.award_MaxCombo; break;

            case 5: value = s_Player.award_Match4moves; break;

            case 6: value = s_Player.award_Match5moves; break;

            case 7: value = s_Player.award_WallsDestroyed; break;

            case 8: value = s_Player.award_BirdsUnbounded; break;

            case 9: value = s_Player.award_CrownsKilled; break;
        }

		return value;
	}

    // OPEN CLOSE //
	public void Open()
	{
		s_Text.AssignText(titleObj, s_Text.Awards_Title);

		sVertTb.Init();

		// The object is activated before Play so its Animation can run the clip.
		gameObject.SetActive(true);
		anim.Play("awards_open");

		s_Common.isAwardsNow = 1;
	}

	public void Close()
	{
		anim.Play("awards_close");

		s_Common.isAwardsNow = 1;
	}

    // OPEN CLOSE EVENTS //
    public void OpenEvent()
    {
        s_Common.isAwardsNow = 2;
    }

    public void CloseEvent()
	{
		gameObject.SetActive(false);

		s_Common.isAwardsNow = 0;
	}
}
