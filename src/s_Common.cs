/*
 * Holds the game's global switches and UI-state counters as statics, plus helpers built on them.
 * The is* counters record open UI states: CheckMouseBlock reads them to decide whether input may
 * pass in a given context, and ClearBlockStatus resets part of them. One s_Common survives scene
 * loads. Its Update routes Fire1 clicks to popups and dialogs, Cancel to a per-scene back action,
 * and Fire3 to the screenshot toggle when bgScreenshotMode is on. The volume, resolution and
 * cursor helpers wrap Unity settings.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class s_Common : MonoBehaviour {
    public static bool editLevelMode = false;
    public static bool locationsStartAnimation = true;
    public static bool dontLoadLevels = false;
    public static bool debugPopupDisabled = false;
    public static bool debugDialogsDisabled = false;
    public static bool debugFigureAnimationDisabled = false;
    public static bool showSplashScreen = true;
    public static bool bgScreenshotMode = false;
    private static GameObject screenshotLevels;   // the map's "Levels", kept while hidden: Find sees only active objects
    public static bool loadSoundDataFromExternalFiles = false;
    public static bool loadLocalizationFromExternalFile = true;
    public static string debugLanguage = "en";
    public static bool deleteOldVersionProfiles = false;
    public static bool allRangeInputSymbols = false;

    public static string version = "1.1";
    /// <summary>
    /// CheckMouseBlock treats any counter value of 1 or more as blocking. CheckInputClick and
    /// BackButtonClick act only when the popup, dialog or credits counter is exactly 2.
    /// </summary>
    public static int isFinishLevelNow = 0;
    public static int isStartFigureAnimation = 0;
    public static int isStartLocationAnimation = 0;
    public static int isMessageNow = 0;
    public static int isResultMessageNow = 0;
    public static int isPopupNow = 0;
    public static int isIgmNow = 0;
    public static int isLoadingScreen = 0;
    public static int isFadeNow = 0;
    public static int isOptionsNow = 0;
    public static int isAwardsNow = 0;
    public static int isHelpNow = 0;
    public static int isDialogNow = 0;
    public static int isNewAwardNow = 0;
    public static int isLevelPanelNow = 0;
    public static int isCreditsNow = 0;
    public static int isChooseProfileNow = 0;
    public static int isEnterNameNow = 0;
    public static int isMapFadeNow = 0;
    public static int isMMFadeNow = 0;
    public static int isStoryNow = 0;
    public static int isTutorialNow = 0;
    /// <summary>
    /// This inspector value can only switch the static editLevelMode off, never on; see Awake.
    /// </summary>
    public bool editLevel = false;

    /// <summary>
    /// These are filled only by SaveDesktopResolution.
    /// </summary>
    public static int screen_width;
    public static int screen_height;

    /// <summary>
    /// Set by the first s_Common to wake; any later copy destroys its own object.
    /// </summary>
    public static s_Common instance;
    public s_Fade sFade; // simple fade from Common object
    public TMessages messages;
    public GameObject pNewAward;

    /// <summary>
    /// Resets the level and overlay counters. It leaves the loading, fade, map fade, menu fade,
    /// awards, help, credits, level panel, profile, name entry and new award counters as they are.
    /// </summary>
    public static void ClearBlockStatus() {
        s_Common.isFinishLevelNow = 0;
        s_Common.isStartFigureAnimation = 0;
        s_Common.isStartLocationAnimation = 0;
        s_Common.isResultMessageNow = 0;
        s_Common.isPopupNow = 0;
        s_Common.isIgmNow = 0;
        s_Common.isOptionsNow = 0;
        s_Common.isMessageNow = 0;
        s_Common.isDialogNow = 0;
        s_Common.isStoryNow = 0;
        s_Common.isTutorialNow = 0;
    }

    /// <summary>
    /// True only for a non-null object whose own active flag is set. An object that is active
    /// itself but sits under an inactive parent still counts.
    /// </summary>
    public static bool GameObjectCreatedAndActive(GameObject iObj) {
        bool result = false;
        if (iObj != null && iObj.activeSelf) {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Returns true when input may pass, and false when any counter in the chosen context's list is
    /// 1 or more. The Game context also waits on finish-level and figure animations, while
    /// EnterName checks only five counters. A context without a case returns true.
    /// </summary>
    public static bool CheckMouseBlock(TCheckMouseBlock check) {
        bool result = true;
        switch (check) {
            case TCheckMouseBlock.All:
                if (s_Common.isMessageNow >= 1 || s_Common.isPopupNow >= 1 || s_Common.isDialogNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isIgmNow >= 1 || s_Common.isOptionsNow >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isCreditsNow >= 1 || s_Common.isFadeNow >= 1 || s_Common.isMapFadeNow >= 1 || s_Common.isMMFadeNow >= 1 || s_Common.isLevelPanelNow >= 1 || s_Common.isChooseProfileNow >= 1 || s_Common.isEnterNameNow >= 1 || s_Common.isStartLocationAnimation >= 1 || s_Common.isResultMessageNow >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.Game:
                if (s_Common.isMessageNow >= 1 || s_Common.isResultMessageNow >= 1 || s_Common.isPopupNow >= 1 || s_Common.isDialogNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isIgmNow >= 1 || s_Common.isOptionsNow >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isCreditsNow >= 1 || s_Common.isFadeNow >= 1 || s_Common.isMapFadeNow >= 1 || s_Common.isMMFadeNow >= 1 || s_Common.isLevelPanelNow >= 1 || s_Common.isChooseProfileNow >= 1 || s_Common.isEnterNameNow >= 1 || s_Common.isStartLocationAnimation >= 1 || s_Common.isFinishLevelNow >= 1 || s_Common.isStartFigureAnimation >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.Igm:
                if (s_Common.isMessageNow >= 1 || s_Common.isPopupNow >= 1 || s_Common.isDialogNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isOptionsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isCreditsNow >= 1 || s_Common.isFadeNow >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.Popup:
                if (s_Common.isMessageNow >= 1 || s_Common.isDialogNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isOptionsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isCreditsNow >= 1 || s_Common.isFadeNow >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.Result:
                if (s_Common.isMessageNow >= 1 || s_Common.isPopupNow >= 1 || s_Common.isDialogNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isOptionsNow >= 1 ||  s_Common.isHelpNow >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isCreditsNow >= 1 || s_Common.isFadeNow >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.Options:
                if (s_Common.isMessageNow >= 1 || s_Common.isPopupNow >= 1 || s_Common.isDialogNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isHelpNow >= 1 || s_Common.isFadeNow >= 1 || s_Common.isLevelPanelNow >= 1 || s_Common.isChooseProfileNow >= 1 || s_Common.isEnterNameNow >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.ChooseProfile:
                if (s_Common.isMessageNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isOptionsNow >= 1 || s_Common.isFadeNow >= 1 || s_Common.isEnterNameNow >= 1) {
                    result = false;
                }
                break;
            case TCheckMouseBlock.EnterName:
                if (s_Common.isMessageNow >= 1 || s_Common.isLoadingScreen >= 1 || s_Common.isAwardsNow >= 1 || s_Common.isOptionsNow >= 1 || s_Common.isFadeNow >= 1) {
                    result = false;
                }
                break;
        }
        return result;
    }

    /// <summary>
    /// Shorthand for the All context, which BackButtonClick uses.
    /// </summary>
    public static bool CheckMouseBlock() {
        return CheckMouseBlock(TCheckMouseBlock.All);
    }

    /// <summary>
    /// The cube root lifts low settings before mapping them onto -80..0: a setting of 0.125 gives
    /// 0.5 and so -40, a setting of 1 gives 0, and 0 gives -80.
    /// </summary>
    public static float GetMusicVolume() {
        float result = Mathf.Pow(s_SaveData.music, 0.33333334f);
        return -80.0f + result * 80.0f;
    }

    /// <summary>
    /// Uses the same curve as GetMusicVolume, fed from the sfx setting.
    /// </summary>
    public static float GetSfxVolume() {
        float result = Mathf.Pow(s_SaveData.sfx, 0.33333334f);
        return -80.0f + result * 80.0f;
    }

    public static void SaveDesktopResolution() {
        screen_width = Screen.width;
        screen_height = Screen.height;
    }

    /// <summary>
    /// Fullscreen uses the desktop size unchanged. Windowed takes 80% of the width and divides that
    /// by 1.7777 for the height, so 1920x1080 becomes 1536x864 (864.04 truncated).
    /// </summary>
    public static void ChangeFullScreen(bool fullscreen) {
        Resolution nDeskRes = Screen.currentResolution;
        int width = nDeskRes.width;
        int height = nDeskRes.height;
        int new_width = width;
        int new_height = height;
        if (!fullscreen) {
            new_width = (int)(width * 0.8f);
            new_height = (int)(new_width / 1.7777f);
        }
        Screen.SetResolution(new_width, new_height, fullscreen);
    }

    /// <summary>
    /// The flag is inverted between the two: true hides the system cursor and passes true to
    /// s_Cursor's SetVisible, when that instance exists.
    /// </summary>
    public static void ChangeCursor(bool value) {
        Cursor.visible = !value;
        if (s_Cursor.instance != null) {
            s_Cursor.instance.SetVisible(value);
        }
    }

    /// <summary>
    /// This is a substring match, so any scene name that contains Location_ anywhere counts.
    /// </summary>
    public static bool ThisIsLocationName(string s) {
        bool result = false;
        if (s.Contains("Location_")) {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Spawns the prefab at the world origin with no rotation and no parent; the copy is not
    /// returned.
    /// </summary>
    public void ShowMessage(GameObject pMessage) {
        Instantiate(pMessage, new Vector3(0 ,0, 0), Quaternion.identity);
    }

    /// <summary>
    /// Picks the back action from the active scene name: the map exits to the menu, the main menu
    /// asks to quit, credits close, and location scenes pause. Any other scene does nothing.
    /// Credits check only isCreditsNow == 2, not CheckMouseBlock.
    /// </summary>
    public static void BackButtonClick() {
        string sName = SceneManager.GetActiveScene().name;
        if (sName == "Map") {
            if (s_Common.CheckMouseBlock() && s_Map_Fade.instance != null) {
                s_Map_Fade.instance.ExitToMenu();
            }
        }
        else {
            if (sName == "MainMenu") {
                if (s_Common.CheckMouseBlock()) {
                    s_Common.instance.ShowMessage(s_Common.instance.messages.exitGame);
                }
            }
            else {
                if (sName == "Credits") {
                    if (s_Common.isCreditsNow == 2 && s_Credits.instance != null) {
                        s_Credits.instance.Close();
                    }
                }
                else {
                    if (ThisIsLocationName(sName) && s_Common.CheckMouseBlock() && s_Game_GUI.instance != null) {
                        s_Game_GUI.instance.Pause();
                    }
                }
            }
        }
    }

    void Awake() {
        if (s_Common.instance == null) {
            s_Common.instance = this;
        }
        else if (s_Common.instance != this) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // The static changes only when it is already true, so the inspector flag can turn it off,
        // but a false static stays false.
        if (s_Common.editLevelMode) {
            s_Common.editLevelMode = this.editLevel;
        }
    }

	void Update () {
        // Click handling runs every frame before the Cancel and Fire3 checks, and those two
        // exclude each other within one frame.
        s_Common.CheckInputClick();
        if (Input.GetButtonDown("Cancel")) {
            s_Common.BackButtonClick();
        }
        else if (Input.GetButtonDown("Fire3") && s_Common.bgScreenshotMode) {
            s_Common.BgScreenshotModeChange();
        }
    }

    /// <summary>
    /// When both the game GUI and the level exist, toggles them together and replays the GUI's show
    /// animation. Otherwise it toggles the map GUI and Levels together. The new state is the
    /// inverse of the GUI's own active flag.
    /// </summary>
    public static void BgScreenshotModeChange() {
        s_Game_GUI nGUI = s_Game_GUI.instance;
        s_Level nLevel = s_Level.instance;
        s_Map_GUI nMapGUI = s_Map_GUI.instance;
        GameObject nLevels = GameObject.Find("Levels");
        // A successful Find refreshes the cache. While Levels is hidden, the cached object is used
        // so the next toggle can switch it back on.
        if (nLevels == null) nLevels = screenshotLevels; else screenshotLevels = nLevels;
        if (nGUI != null && nLevel != null) {
            bool getHideValue = nGUI.gameObject.activeSelf;
            getHideValue = !getHideValue;
            nGUI.gameObject.SetActive(getHideValue);
            nGUI.anim.Play("game_gui_show");
            nLevel.gameObject.SetActive(getHideValue);
        }
        else {
            if (nMapGUI != null && nLevels != null) {
                bool getHideValue = nMapGUI.gameObject.activeSelf;
                getHideValue = !getHideValue;
                nMapGUI.gameObject.SetActive(getHideValue);
                nLevels.SetActive(getHideValue);
            }
        }
    }

    /// <summary>
    /// On a Fire1 press, closes an open popup unless a tutorial is running; otherwise it advances
    /// an open dialog to its next line. The popup takes precedence, and the method always returns
    /// false.
    /// </summary>
    public static bool CheckInputClick() {
        if (Input.GetButtonDown("Fire1")) {
            if (s_Common.isPopupNow == 2) {
                if (s_Common.isTutorialNow == 0) {
                    s_Popup.instance.Close();
                }
            }
            else {
                if (s_Common.isDialogNow == 2) {
                    // Reads the dialog through the game GUI, so this path expects
                    // s_Game_GUI.instance to exist whenever isDialogNow is 2.
                    s_Dialog nD = s_Game_GUI.instance.sDialog;
                    if (nD != null) {
                        nD.NextDialogString();
                    }
                }
            }
        }
        return false;
    }
}
