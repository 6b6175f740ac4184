/*
 * Shows or hides two child overlays, SideRect and VerticalRect, based on the screen's
 * height-to-width ratio when the object wakes, and rescales the main camera to match.
 * UpdateSideRectValue and UpdateVerticalRectValue can be called again after a resolution change.
 * The vertical pass also drives UpdateVerticalCamera, so the camera size follows the VerticalRect
 * decision.
 */
using UnityEngine;

public class s_Camera : MonoBehaviour
{

    void Awake()
    {
        UpdateSideRectValue();
        UpdateVerticalRectValue();
    }

    public void UpdateSideRectValue()
    {
        Transform pSideRect = this.transform.Find("SideRect");
        GameObject pSideRectObj = pSideRect != null ? pSideRect.gameObject : null;
        if (pSideRectObj != null)
        {
            int iResW = Screen.width;
            int iResH = Screen.height;
            // This is height over width: 1920x1080 gives 0.5625, which is not below 0.56, so
            // SideRect stays hidden.
            float resValue = (float)iResH / (float)iResW;
            if (resValue < 0.56f)
            {
                pSideRectObj.SetActive(true);
            }
            else
            {
                pSideRectObj.SetActive(false);
            }
        }
    }

    public void UpdateVerticalRectValue()
    {
        // Without a child named VerticalRect nothing happens, and the camera is left untouched as
        // well.
        Transform pVerticalRect = this.transform.Find("VerticalRect");
        GameObject pVerticalRectObj = pVerticalRect != null ? pVerticalRect.gameObject : null;
        if (pVerticalRectObj != null)
        {
            int iResW = Screen.width;
            int iResH = Screen.height;
            float resValue = (float)iResH / (float)iResW;
            if (resValue > 0.76f)
            {
                pVerticalRectObj.SetActive(true);
                UpdateVerticalCamera(true);
            }
            else
            {
                pVerticalRectObj.SetActive(false);
                UpdateVerticalCamera(false);
            }
        }
    }

    void UpdateVerticalCamera(bool portret)
    {
        if (portret)
        {
            Camera main = Camera.main;
            int iResW = Screen.width;
            int iResH = Screen.height;
            float resValue = (float)iResH / (float)iResW;
            if (main.orthographic)
            {
                // The size scales with the ratio relative to 0.75: a 1000x1000 screen gives 5.4 *
                // 1.0 / 0.75 = 7.2, and the perspective branch gives a field of view of 80.
                main.orthographicSize = 5.4f * resValue / 0.75f;
            }
            else
            {
                main.fieldOfView = 60f * resValue / 0.75f;
            }
        }
        else
        {
            Camera main = Camera.main;
            if (main.orthographic)
            {
                main.orthographicSize = 5.4f;
            }
            else
            {
                main.fieldOfView = 60f;
            }
        }
    }
}
