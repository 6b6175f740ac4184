using UnityEngine;

    public class s_ChangeResolution : MonoBehaviour {
        void Awake() {
            int iOriginalWidth = Screen.width;
            int iOriginalHeight = Screen.height;
            // This scale only shrinks screens wider than 1920, keeping their shape. For example,
            // 3840x2160 becomes 1920x1080.
            float bi_demension = 1920f / iOriginalWidth;
            if (bi_demension < 1f) {
                int new_iW = (int)(iOriginalWidth * bi_demension);
                int new_iH = (int)(iOriginalHeight * bi_demension);
                                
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
