/*
 * Holds the active player's progress as static state shared across scenes: per-level counters,
 * profile-wide awards, per-level results and unlocked packs. New resets a profile and Save copies
 * these statics into slot 0 of s_SaveData.players before writing every slot to disk. Load does the
 * reverse from any slot index, so s_SaveData.players must already be filled. The query methods
 * read levels to count awards, find the first unopened level and map progress to a planet count.
 */
using UnityEngine;

public class s_Player : MonoBehaviour {

    public static int level = 0;
    /// <summary>
    /// Declared before levels and freelevelpacks, so their static initializers see 64. Changing
    /// this value at runtime does not resize those arrays.
    /// </summary>
    public static int levelsCount = 64;
    /// <summary>
    /// One entry per level. Zero marks a level not yet opened, and GetLevelsAwards compares nonzero
    /// entries against an award threshold.
    /// </summary>
    public static int[] levels = new int[levelsCount];
    public static bool gameWasFinished = false;
    public static string playername = string.Empty;

    public static int levelScore = 0;
    public static int score = 0;
    public static float realScore = 0;
    public static float scoreSpeed;

    public static int task1state = 0;

    public static int moves = 0;
    public static int aiMoves = 0;

    public static int jumpCats = 0;

    public static int figureMoved = 0;
    public static int noMatch3Moves = 0;
    public static int noMatch4Moves = 0;

    public static int[] birdsMatched = new int[6];
    public static int catsWereKilled = 0;
    public static int bonusesUsed = 0;
    public static int[] birdsCombos = new int[6];
    public static int maxCombo = 0;

    public static int[] awards = new int[10];

    public static int award_CatsWereKilled = 0;
    public static int award_BirdsWereBurned = 0;
    public static int award_MaxCombo = 0;
    public static int award_BonusesActivated = 0;
    public static int award_BirdsPainted = 0;
    public static int award_WallsDestroyed = 0;
    public static int award_BirdsUnbounded = 0;
    public static int award_CrownsKilled = 0;
    /// <summary>
    /// Each player starts with the same three 999999 entries. New restores them.
    /// </summary>
    public static int[] award_LevelsTime = new int[] { 999999, 999999, 999999 };
    public static int award_Match4moves = 0;
    public static int award_Match5moves = 0;
    public static int levelTime = 0;

    public static int location = 0;

    public static int quest_objects_left = 0;
    public static int quest_objects_max = 0;

    public static int boss_health = 0;

    public static bool fv = false;

    public static bool[] freelevelpacks = new bool[levelsCount];

    /// <summary>
    /// Five entries, the same count as rateAppWereMade.
    /// </summary>
    public static int[] rateAppAfterLevel = new int[] { 6, 16, 26, 36, 46 };
    public static bool[] rateAppWereMade = new bool[5];
    public static bool rateAppWasMade = false;


    /// <summary>
    /// Treats the enum value itself as the point amount. scoreSpeed is 1.5 times the gap between
    /// the accumulated levelScore and realScore. For example, levelScore 0 plus a 100-point value
    /// with realScore 40 gives (100 - 40) * 1.5 = 90.
    /// </summary>
    static public int Score(TScore iScore)
    {
        levelScore += (int)iScore;
        scoreSpeed = (levelScore - realScore) * 1.5f;
        s_Game_GUI.instance.UpdatePanelTask1(false);
        return (int)iScore;
    }

    /// <summary>
    /// Resets only per-level counters. score, awards, levels and the unlock flags survive, so this
    /// is safe to call between levels.
    /// </summary>
    static public void ClearPlayerLevel()
    {
        task1state = 0;
        levelScore = 0;
        realScore = 0;
        moves = 0;
        aiMoves = 0;
        jumpCats = 0;
        figureMoved = 0;
        noMatch3Moves = 0;
        noMatch4Moves = 0;
        maxCombo = 0;
        for (int i = 0; i < birdsMatched.Length; i++)
            birdsMatched[i] = 0;
        catsWereKilled = 0;
        bonusesUsed = 0;
        for (int i = 0; i < birdsCombos.Length; i++)
            birdsCombos[i] = 0;
        levelTime = 0;
    }

    /// <summary>
    /// Builds a fresh profile state and writes it straight to slot 0 on disk through Save.
    /// </summary>
    static public void New()
    {
        score = 0;
        gameWasFinished = false;

        int count = awards.Length;

        for (int i = 0; i < count; i++)
        {
            awards[i] = 0;
        }

        award_CatsWereKilled = 0;
        award_BirdsWereBurned = 0;
        award_MaxCombo = 0;
        award_BonusesActivated = 0;
        award_BirdsPainted = 0;
        award_WallsDestroyed = 0;
        award_BirdsUnbounded = 0;
        award_CrownsKilled = 0;

        award_LevelsTime = new int[] { 999999, 999999, 999999 };
        award_Match4moves = 0;
        award_Match5moves = 0;

        count = levels.Length;

        for (int i = 0; i < count; i++)
        {
            levels[i] = 0;
        }

        count = freelevelpacks.Length;

        for (int i = 0; i < count; i++)
        {
            // Indices 0 to 5 start unlocked, so six packs are free and the rest are locked.
            if (i <= 5)
                freelevelpacks[i] = true;
            else
                freelevelpacks[i] = false;
        }

        rateAppWasMade = false;
        count = rateAppWereMade.Length;
        for (int i = 0; i < count; i++)
        {
            rateAppWereMade[i] = false;
        }

        // Also clears the per-level counters so no leftovers from a previous profile carry over.
        ClearPlayerLevel();

        Save();
    }

    /// <summary>
    /// Always writes into slot 0, regardless of which index Load used. Arrays are copied element by
    /// element into the slot's existing arrays, so ProfileSave must size them to match these
    /// statics.
    /// </summary>
    static public void Save()
    {
        int N = 0;

        s_SaveData.players[N].enabled = true;
        s_SaveData.players[N].playername = playername;
        s_SaveData.players[N].score = score;
        s_SaveData.players[N].gameWasFinished = gameWasFinished;

        int count = awards.Length;

        for (int i = 0; i < count; i++)
        {
            s_SaveData.players[N].awards[i] = awards[i];
        }

        s_SaveData.players[N].award_CatsWereKilled = award_CatsWereKilled;
        s_SaveData.players[N].award_BirdsWereBurned = award_BirdsWereBurned;
        s_SaveData.players[N].award_MaxCombo = award_MaxCombo;
        s_SaveData.players[N].award_BonusesActivated = award_BonusesActivated;
        s_SaveData.players[N].award_BirdsPainted = award_BirdsPainted;
        s_SaveData.players[N].award_WallsDestroyed = award_WallsDestroyed;
        s_SaveData.players[N].award_BirdsUnbounded = award_BirdsUnbounded;
        s_SaveData.players[N].award_CrownsKilled = award_CrownsKilled;

        // Iterates over the slot's array length, which ProfileSave creates with three entries like
        // the static.
        count = s_SaveData.players[N].award_LevelsTime.Length;
        
        for (int i = 0; i < count; i++)
        {
            s_SaveData.players[N].award_LevelsTime[i] = award_LevelsTime[i];
        }

        s_SaveData.players[N].award_Match4moves = award_Match4moves;
        s_SaveData.players[N].award_Match5moves = award_Match5moves;

        count = levels.Length;

        for (int i = 0; i < count; i++)
        {
            s_SaveData.players[N].levels[i] = levels[i];
        }
        s_SaveData.players[N].fv = fv;

        count = freelevelpacks.Length;
        for (int i = 0; i < count; i++)
        {
            s_SaveData.players[N].freelevelpacks[i] = freelevelpacks[i];
        }

        s_SaveData.players[N].rateAppWasMade = rateAppWasMade;
        count = rateAppWereMade.Length;
        for (int i = 0; i < count; i++)
        {
            s_SaveData.players[N].rateAppWereMade[i] = rateAppWereMade[i];
        }

        // Writes every slot, not just slot 0, so pending in-memory changes to other slots reach
        // disk too.
        s_SaveData.SaveAllProfiles();
    }

    /// <summary>
    /// Copies slot iIndex of s_SaveData.players into the statics. It expects LoadAllProfiles to
    /// have filled the list.
    /// </summary>
    static public void Load(int iIndex)
    {
        int N = iIndex;

        playername = s_SaveData.players[N].playername;
        score = s_SaveData.players[N].score;
        gameWasFinished = s_SaveData.players[N].gameWasFinished;

        int count = s_SaveData.players[N].awards.Length;

        for (int i = 0; i < count; i++)
        {
            awards[i] = s_SaveData.players[N].awards[i];
        }

        award_CatsWereKilled = s_SaveData.players[N].award_CatsWereKilled;
        award_BirdsWereBurned = s_SaveData.players[N].award_BirdsWereBurned;
        award_MaxCombo =  s_SaveData.players[N].award_MaxCombo;
        award_BonusesActivated = s_SaveData.players[N].award_BonusesActivated;
        award_BirdsPainted = s_SaveData.players[N].award_BirdsPainted;
        award_WallsDestroyed = s_SaveData.players[N].award_WallsDestroyed;
        award_BirdsUnbounded = s_SaveData.players[N].award_BirdsUnbounded;
        award_CrownsKilled = s_SaveData.players[N].award_CrownsKilled;
        // A null saved array leaves the current award_LevelsTime values untouched.
        if(s_SaveData.players[N].award_LevelsTime != null)
        {
            count = s_SaveData.players[N].award_LevelsTime.Length;
            
            for (int i = 0; i < count; i++)
            {
                award_LevelsTime[i] = s_SaveData.players[N].award_LevelsTime[i];
            }
        }

        award_Match4moves = s_SaveData.players[N].award_Match4moves;
        award_Match5moves = s_SaveData.players[N].award_Match5moves;

        count = levels.Length;

        for (int i = 0; i < count; i++)
        {
            levels[i] = s_SaveData.players[N].levels[i];
        }
        fv = s_SaveData.players[N].fv;
        count = s_SaveData.players[N].freelevelpacks.Length;
        for (int i = 0; i < count; i++)
        {
            freelevelpacks[i] = s_SaveData.players[N].freelevelpacks[i];
        }

        rateAppWasMade = s_SaveData.players[N].rateAppWasMade;
        count = rateAppWereMade.Length;
        for (int i = 0; i < count; i++)
        {
            rateAppWereMade[i] = s_SaveData.players[N].rateAppWereMade[i];
        }

        // Overrides the value just read, so fv is true after every Load.
        fv = true;
    }

    /// <summary>
    /// Counts levels whose stored value is at least iAward. For example, entries {3, 2, 0, ...}
    /// with iAward 2 give 2.
    /// </summary>
    public static int GetLevelsAwards(int iAward)
    {
        int N = 0;
        int count = levels.Length;

        for (int i = 0; i < count; i++)
        {
            if(levels[i]>=iAward)
                N++;
        }

        return N;
    }

    /// <summary>
    /// Returns the index of the first zero entry. If entries 0 to 4 are nonzero and entry 5 is
    /// zero, it returns 5. With no zero entry it returns the last index, 63.
    /// </summary>
    public static int GetOpenedLevels()
    {
        int N = levels.Length;
        for (int i = 0; i < N; i++)
        {
            if (levels[i] == 0)
                return i;
        }
        return N-1;
    }

    /// <summary>
    /// A nonzero last level forces 4. Otherwise opened + 1 is tested against 44, 28 and 12. For
    /// example, opened 30 gives 31 &gt; 28, so 2, and opened 12 gives 13 &gt; 12, so 1. Anything up
    /// to 12 gives 0.
    /// </summary>
    public static int GetOpenedPlanetsCount()
    {
        int planetCount = 0;
        bool custom = levels[levels.Length - 1] > 0;
        int opened = GetOpenedLevels();
        if(custom)
            planetCount = 4;
        else if (opened + 1 > 44)
            planetCount = 3;
        else if (opened + 1 > 28)
            planetCount = 2;
        else if (opened + 1 > 12)
            planetCount = 1;

        return planetCount;
    }
}
