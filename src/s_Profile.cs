/*
 * Persists up to max player profiles as one binary file per slot, plus shared settings through
 * SPlayerPrefs. Startup loads the settings first, then every slot, then makes slot 0 the active
 * player. The in-memory list index decides which file a profile is written to, so reordering the
 * list moves profiles between files on the next SaveAllProfiles. Reads go through a binder that
 * admits only ProfileSave and primitive-based types.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Assets.Scripts.Encryption;

/// <summary>
/// Holds one slot's serialized data, mirroring the statics in s_Player. The level arrays take their
/// size from s_Player.levelsCount so the element-wise copies in Save and Load line up. A new
/// instance has enabled false, which marks the slot as empty.
/// </summary>
[Serializable]
public class ProfileSave
{
    public int index = 0;
    public bool enabled = false;

    public int score = 0;
    public bool gameWasFinished = false;
    public string playername = string.Empty;

    //--- awards ---
    public int[] awards = new int[10];

    public int award_CatsWereKilled = 0;
    public int award_BirdsWereBurned = 0;
    public int award_MaxCombo = 0;
    public int award_BonusesActivated = 0;
    public int award_BirdsPainted = 0;
    public int award_WallsDestroyed = 0;
    public int award_BirdsUnbounded = 0;
    public int award_CrownsKilled = 0;
    public int[] award_LevelsTime = new int[] { 999999, 999999, 999999 };
    public int award_Match4moves = 0;
    public int award_Match5moves = 0;

    public int[] levels = new int[s_Player.levelsCount];
    public bool fv = false;
    public bool[] freelevelpacks = new bool[s_Player.levelsCount];

    public bool rateAppWasMade = false;
    public bool[] rateAppWereMade = new bool[5];

}

/// <summary>
/// Limits which types the BinaryFormatter may create while reading a profile. Only ProfileSave,
/// primitives, string and arrays of primitives such as the int[] and bool[] fields are allowed. Any
/// other name throws SerializationException, which ends the read. assemblyName is ignored.
/// </summary>
sealed class ProfileSaveBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(ProfileSave).FullName)
            return typeof(ProfileSave);
        Type type = Type.GetType(typeName);
        if (type != null && (type.IsPrimitive || type == typeof(string) || (type.IsArray && type.GetElementType().IsPrimitive)))
            return type;
        throw new SerializationException("Unexpected type in profile data: " + typeName);
    }
}

public class s_SaveData : MonoBehaviour {

	/// <summary>
	/// Slot count, used both for file names p0 to p14 and as the required size of players.
	/// </summary>
	public static int max = 15;
	public static List<ProfileSave> players = new List<ProfileSave>();

	public static string loadedVersion = string.Empty;

	//common data
	public static bool tutorial = true;
	public static bool fullscreen = true;
	public static bool cursor = false;
	public static float music = 1.0f;
	public static float sfx = 1.0f;

	/// <summary>
	/// Appends s_Const.appDataDir to the user's application data folder with no separator added.
	/// </summary>
	public static string GetCrossPlatformAppDataPath()
    {
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + s_Const.appDataDir;
    }

	/// <summary>
	/// Booleans are stored as 0 or 1 ints. A missing music key yields 0.7, not the field's initial
	/// 1.0.
	/// </summary>
	public static void LoadCommonData(){
		loadedVersion = SPlayerPrefs.GetString("version", string.Empty);
		tutorial = System.Convert.ToBoolean(SPlayerPrefs.GetInt("tutorial", 1));
		fullscreen = System.Convert.ToBoolean(SPlayerPrefs.GetInt("fullscreen", 1)); 
		cursor = System.Convert.ToBoolean(SPlayerPrefs.GetInt("cursor", 0)); 
		music = SPlayerPrefs.GetFloat("music", 0.7f);
		sfx = SPlayerPrefs.GetFloat("sfx", 0.9f);
	}

	public static void SaveCommonData(){
		SPlayerPrefs.SetString("version", s_Common.version);
		SPlayerPrefs.SetInt("tutorial", System.Convert.ToInt32(tutorial));
		SPlayerPrefs.SetInt("fullscreen", System.Convert.ToInt32(fullscreen));
		SPlayerPrefs.SetInt("cursor", System.Convert.ToInt32(cursor));
		SPlayerPrefs.SetFloat("music", music);
		SPlayerPrefs.SetFloat("sfx", sfx);
	}

	/// <summary>
	/// When deleteOldVersionProfiles is set and the stored version differs, every slot is disabled
	/// and saved. The current version is then stored so this happens only once. Needs
	/// LoadCommonData to have set loadedVersion first.
	/// </summary>
	public static void LoadAllProfiles()
    {
		players.Clear ();
        for (int i = 0; i < max; i++)
        {
            players.Add(LoadProfileData(i));
			if(s_Common.deleteOldVersionProfiles)
				if(loadedVersion != s_Common.version){
					players[i].enabled = false;
				}
        }

		if(s_Common.deleteOldVersionProfiles)
			if(loadedVersion != s_Common.version){
				SaveAllProfiles();
				loadedVersion = s_Common.version;
				SaveCommonData();
			}
    }

	/// <summary>
	/// Writes players[i] to file i, so players must hold at least max entries.
	/// </summary>
	public static void SaveAllProfiles()
    {
        for (int i = 0; i < max; i++)
        {
            SaveProfileData(i, players[i]);
        }
    }

	/// <summary>
	/// A missing file yields a default, disabled profile, so absent slots appear empty.
	/// </summary>
	static ProfileSave LoadProfileData(int pIndex)
    {
		ProfileSave saveData = new ProfileSave();
		string path = GetCrossPlatformAppDataPath() + "/p" + pIndex + ".sav";
        if (File.Exists(path))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new ProfileSaveBinder();
            using (FileStream file = File.Open(path, FileMode.Open))
            {
                saveData = (ProfileSave)bf.Deserialize(file);
            }
        }

        return saveData;
    }

    /// <summary>
    /// The directory is created on the first write. No binder is needed when writing.
    /// </summary>
    static void SaveProfileData(int pIndex, ProfileSave saveData)
    {

		string dataPath = GetCrossPlatformAppDataPath();
		if (!Directory.Exists(dataPath)){
			Directory.CreateDirectory(dataPath);
		}
		string path = dataPath + "/p" + pIndex + ".sav";
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Open(path, FileMode.OpenOrCreate);
        bf.Serialize(file, saveData);
        file.Close();
    }

    /// <summary>
    /// Overwrites the slot's file with a disabled default profile. The in-memory players list is
    /// not changed.
    /// </summary>
    public static void ClearProfileData(int pIndex)
    {
        ProfileSave ps = new ProfileSave();
        SaveProfileData(pIndex, ps);
    }

    /// <summary>
    /// Rotates the entry to the front. For example, [A, B, C] with pIndex 2 becomes [C, A, B]. An
    /// index past the end is ignored.
    /// </summary>
    public static void MoveToFirstPlace(int pIndex)
    {
        if(players.Count > pIndex)
        {
            ProfileSave temp = players[pIndex];
            players.RemoveAt(pIndex);
            players.Insert(0, temp);
        }
    }

    /// <summary>
    /// Only enabled slots count. The name match is exact and case-sensitive.
    /// </summary>
    public static bool SearchInProfileList(string value)
    {
        for (int i = 0; i < max; i++)
        {
            if((players[i].enabled)&&(players[i].playername == value))
            {
                
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tries the base name, then "base 1", "base 2" and so on until no enabled profile uses it.
    /// </summary>
    public static string GetDefaultPlayerName()
    {
        int digit = 0;
        string defaultName = s_Text.Default_Player_Name ;
        string defaultName2 = defaultName;
        while(SearchInProfileList(defaultName2))
        {
            digit+=1;
            defaultName2 = defaultName + ' ' + digit ;
        }
        
        return defaultName2;
    }

    /// <summary>
    /// Takes the first disabled slot and writes the new profile there. It then reloads all slots
    /// from disk and moves the new one to the front. Next it loads it as the active player and
    /// saves all slots so the files follow the new order. Returns false when all max slots are
    /// enabled.
    /// </summary>
    static public bool CreateNewPlayer(string iName)
    {
        for (int i = 0; i < max; i++)
        {
            if(!players[i].enabled)
            {
                ProfileSave newProfile = new ProfileSave();
                    newProfile.playername = iName;
                    newProfile.enabled = true;
                SaveProfileData(i, newProfile);
                LoadAllProfiles();
                MoveToFirstPlace(i);
                s_Player.Load(0);
                SaveAllProfiles();
                s_MM_GUI.instance.welcomeMessage.GetComponent<s_WelcomeMessage>().UpdatePlayerName();
                if (s_MM_GUI.instance.chooseProfile)
                {
                    s_MM_GUI.instance.chooseProfile.GetComponent<s_ChooseProfile>().GenerateProfilesList();
                    s_MM_GUI.instance.chooseProfile.GetComponent<s_ChooseProfile>().Close();
                }
                
                return true;
            }
        }
        return false;

    }

    public static int GetProfilesCount()
    {
        int count = 0;
        for (int i = 0; i < max; i++)
        {
            if(players[i].enabled)
                count++;
        }

        return count;
    }

    public static bool CanCreateOneMoreProfile()
    {
        int count = GetProfilesCount();
        if (count >= max)
            return false;
        return true;
    }

    /// <summary>
    /// Unity runs this once at startup. Common data loads first so display settings and
    /// loadedVersion are ready before profiles load and slot 0 becomes active.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
	static void OnRuntimeMethodLoad()
    {
		LoadCommonData();
		s_Common.SaveDesktopResolution();
		s_Common.ChangeFullScreen(fullscreen);
		s_Common.ChangeCursor(cursor);
        LoadAllProfiles();
        s_Player.Load(0);
	}
}
