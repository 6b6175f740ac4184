/*
 * On start-up, caps the screen width at 1920, then opens the splash scene or, through s_Loading,
 * the main menu.
 */
using UnityEngine;

    public class s_ChangeResolution : MonoBehaviour {
        void Awake() {
            int iOriginalWidth = Screen.width;
            int iOriginalHeight = Screen.height;
            float scale = 1920f / iOriginalWidth;
            // A 2560x1440 screen gives a scale of 0.75 and becomes 1920x1080 in fullscreen; widths
            // of 1920 or less give 1 or more and are left alone.
            if (scale < 1f) {
                int new_iW = (int)(iOriginalWidth * scale);
                int new_iH = (int)(iOriginalHeight * scale);
                                
                Screen.SetResolution(new_iW, new_iH, true);
            }
            if (s_Common.showSplashScreen) {
                UnityEngine.SceneManagement.SceneManager.LoadScene("SplashScreen");
            }
            else {
                s_Loading.ChangeScene("MainMenu");
            }
        }
    }
