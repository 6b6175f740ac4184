using UnityEngine;
using TMPro;

/// <summary>
/// One tutorial step: shows its message and arrows and tells s_Tutorial which clicks it lets
/// through. The step is done when its action comes after every platform in platforms was clicked
/// in order; a step waiting for LevelClick is done with the click on its last platform.
/// </summary>
public class s_Tut_Object : MonoBehaviour {
    public TTutorialAction action = TTutorialAction.Click;
    public TPoint[] platforms = new TPoint[0];
    public TButtonKind buttonKind;

    public TextMeshPro txt;
    public Animator anim;

    public txt_Message txtData = new txt_Message();

    private int progress;
    private bool arrowsReady;

    public void AssignText(txt_Message iText) {
        txtData = iText;
        s_Message.ShowText(txt, iText);
    }

    /// <summary>
    /// isTutorialNow is 1 while the message opens; its OpenEvent sets 2.
    /// </summary>
    public void Open() {
        progress = 0;
        s_Common.isTutorialNow = 1;
        gameObject.SetActive(true);

        // Arrows take their start position once, before their first Update moves them.
        if (!arrowsReady) {
            s_Tut_Arrow[] arrows = GetComponentsInChildren<s_Tut_Arrow>();
            for (int i = 0; i < arrows.Length; i++) {
                arrows[i].Initialaize();
            }
            arrowsReady = true;
        }

        anim.Play("tut_open");
    }

    /// <summary>
    /// Player input (clicks, hovers, buttons) counts only once the message is shown; while it
    /// opens a free click is swallowed. Events such as MovePathEnd are always allowed, and finish
    /// the step when it waits for them.
    /// </summary>
    public bool CheckAction(TTutorialAction iAction, s_Platform iPl, s_Button iBtn) {
        bool result = false;
        bool shown = s_Common.isTutorialNow == 2;
        bool done = false;

        switch (iAction) {
            case TTutorialAction.Click:
                result = !shown || action == TTutorialAction.Click;
                done = shown;
                break;
            case TTutorialAction.LevelOver:
                if (iPl == null) {
                    result = shown && action == TTutorialAction.MapLevelClick;
                }
                else {
                    result = shown && IsNextPlatform(iPl);
                }
                break;
            case TTutorialAction.LevelClick:
                result = shown && IsNextPlatform(iPl);
                if (result) {
                    progress++;
                }
                done = result;
                break;
            case TTutorialAction.MapLevelClick:
                result = shown && action == TTutorialAction.MapLevelClick;
                done = result;
                break;
            case TTutorialAction.ButtonClick:
                if (action == TTutorialAction.ButtonClick && iBtn.kind == buttonKind) {
                    result = shown;
                    done = shown;
                }
                else {
                    // Buttons of an open window (pause menu, message, popup) stay usable.
                    result = !s_Common.CheckMouseBlock();
                }
                break;
            default:
                result = true;
                done = true;
                break;
        }

        if (done && iAction == action && progress >= platforms.Length) {
            s_Tutorial.instance.Continue(true, true);
        }
        return result;
    }

    private bool IsNextPlatform(s_Platform iPl) {
        return iPl != null && progress < platforms.Length && platforms[progress].X == iPl.pX && platforms[progress].Y == iPl.pY;
    }
}
