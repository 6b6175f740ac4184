/*
 * Holds the per-level settings exposed in the inspector: the mission and its kind, a task, music
 * entries, random generation limits, the cats to catch and three rule flags. The small structs are
 * serializable, so their fields can be edited as nested values. s_Level reads mission,
 * missionKind, birdsGenerationColor and MultiplyMovesAbility from here.
 */
using UnityEngine;
using System.Collections.Generic;

#region Целевые задания для уровней
[System.Serializable]
public struct TTask
{
    public TTaskName name;
    public int value;
    public int additionalValue;

    public TTask(TTaskName iName, int iValue, int iAdditionalValue)
    {
        name = iName;
        value = iValue;
        additionalValue = iAdditionalValue;
    }
}
#endregion

#region Нестандартная музыка к уровню
[System.Serializable]
public struct TLevelMusic
{
    public int track;
    public int duration;

    public TLevelMusic(int iTrack, int iDuration)
    {
        track = iTrack;
        duration = iDuration;
    }
}
#endregion

#region Генерация объектов
[System.Serializable]
public struct TRandomObject
{
    public int probability;
    public int maxAtOneTime;
    public int maxAtLevel;

    public TRandomObject(int iProbability, int iMaxAtOneTime, int iMaxAtLevel)
    {
        probability = iProbability;
        maxAtOneTime = iMaxAtOneTime;
        maxAtLevel = iMaxAtLevel;
    }
}
#endregion

#region Кошки для ловли
[System.Serializable]
public struct TLevelCat
{
    public int kind;
    public int count;
    public bool droped;
    public bool shadow;
    // эта кошка создается вновь после попадания в мешок
    // и может бегать сколько захочет
    public bool infinite;
    // вероятность генерации новой кошки (зависит от количества кошек одного цвета в текущий момент  - в игре)
    public int random;
    public TDropPosition dropPosition;
    public TCatCondition cond_name;
    public int cond_value;
    public int cond_additional_value;

    public TCatEvent event_name;
    public int event_value;

    public TLevelCat(int iKind, int iCount, bool iDroped, bool iShadow, bool iInfinite, int iRandom, TDropPosition iDropPosition, 
        TCatCondition iCond_name, int iCond_value, int iCond_additional_value, TCatEvent iEvent_name, int iEvent_value)
    {
        kind = iKind;
        count = iCount;
        droped = iDroped;
        shadow = iShadow;
        infinite = iInfinite;
        random = iRandom;
        dropPosition = iDropPosition;
        cond_name = iCond_name;
        cond_value = iCond_value;
        cond_additional_value = iCond_additional_value;
        event_name = iEvent_name;
        event_value = iEvent_value;
    }
}
#endregion

public class s_LevelOptions : MonoBehaviour
{
    public static s_LevelOptions instance;
    public int location;
    public TMission mission;
    public int missionKind;
    public TTask task;
    /// <summary>
    /// Weights for bird kinds 1 to 6, in order, used by s_Level.GetRandomBirdKind. A weight of 0
    /// means that kind is never picked, unless every weight is 0, in which case a uniform pick is
    /// used.
    /// </summary>
    public int[] birdsGenerationColor = { 1, 1, 1, 1, 1, 1 };
    public TLevelMusic[] levelMusic;

    public int birdsGenerationCount;
    public TRandomObject boundedBird;
    public TRandomObject crows;
    public TRandomObject walls_1;
    public TRandomObject walls_2;
    /// <summary>
    /// Each entry describes a group of cats: its kind and count, whether it is dropped, where it
    /// drops, and the condition and event attached to it.
    /// </summary>
    public List<TLevelCat> levelCats;
    public GameObject[] pWallPrefabs = new GameObject[2];
    public int dialogIndex = -1;

    public bool BirdsCanMoveOnGates = true;
    /// <summary>
    /// When this is false, s_Level.CheckForMultiplyMovesAbility refuses a new move while any moved
    /// object is still in s_Game.
    /// </summary>
    public bool MultiplyMovesAbility = true;
    public bool GenerateNewCatsAfterMatch = true;

    void Start()
    {
        // Assigned in Start rather than Awake, so code reading instance must run after this
        // object's Start.
        instance = this;
    }
}
