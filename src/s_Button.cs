/*
 * Drives a sprite button. AssignButton lays it out from a txt_Button record: caption, shadow
 * sprite, collider width and glow. LightUp and Update make a hover glow that fades, and OnClick
 * acts on a click. The static CheckMouseOver and CheckInputButton raycast at a point and pass each
 * hit tagged "Button" to LightUp or OnClick. OnClick picks its action from the owner object's name
 * and the button's kind, behind that screen's s_Common block or state check, and plays the click
 * sound and animation only when it acted. lastOverButtonHash is shared with s_CheckBox, so the
 * hover sound plays when the pointer reaches a different control.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class s_Button : MonoBehaviour
{
    public TMPro.TextMeshPro    textObject;
    /// <summary>
    /// Sprite sets indexed by textData.template; AssignButton takes the default shadow set for an
    /// enabled button and the grayscale shadow set for a disabled one.
    /// </summary>
    public Sprite[] pTemplates_default;
    public Sprite[] pTemplates_default_shadow;
    public Sprite[] pTemplates_grayscale;
    public Sprite[] pTemplates_grayscale_shadow;
    public txt_Button   textData;
    public TButtonKind  kind;
    /// <summary>
    /// Alpha the glow jumps to on each LightUp. With fadeOutSpeed 2 per second, 0.25 fades to zero
    /// in 0.125 seconds.
    /// </summary>
    public float        lightUpMaxLevel = 0.25f;
    public float        fadeOutSpeed = 2f;
    public GameObject   owner;
    public bool         doSound = true;
    /// <summary>
    /// Chooses default or grayscale art in AssignButton and gates OnClick and CheckForLightUp.
    /// Change it through SetEnabled so the sprite and text colour follow.
    /// </summary>
    public bool         enabled = true;
    private     s_Camera sCamera;
    private     Animator anim;
    public      GameObject lightObj;
    public      GameObject greenLightObj;
    private     SpriteRenderer greenLightObjSpr = null;
    private     SpriteRenderer lightSpr = null;
    public      Transform tr;
    /// <summary>
    /// Current glow alpha: set to lightUpMaxLevel by LightUp and counted down to 0 by Update.
    /// </summary>
    private     float lightLevel = 0f;
    public      bool  doAnimate = false;
    public      bool  unscaledMode = false;
    /// <summary>
    /// Captured in Awake from the caption as laid out, and restored whenever the glow ends or the
    /// button is re-enabled.
    /// </summary>
    private Color defaultTxtColor;
    public  Color gsTxtColor;
    public  Color lightTxtColor;
    private Color lightColor;
    /// <summary>
    /// Null until the first AssignButton stores the caption's starting local position there.
    /// </summary>
    private Vector3? captionPos;
    /// <summary>
    /// Collider widths in pixels, one per template index. AssignButton divides them by 88.888 to
    /// get world units.
    /// </summary>
    private int[] widths = { 68, 80, 110, 140, 170, 200, 230, 260, 290, 320, 350, 380 };
    private Vector2 lightLocalPos;
    /// <summary>
    /// GetHashCode of the last button or checkbox LightUp ran on. Hover sound plays only when the
    /// pointer reaches a control with a different hash.
    /// </summary>
    public static int lastOverButtonHash = 0;

    /// <summary>
    /// Caches the animator and the glow's colour, then copies the button sprite into the glow. The
    /// caption's colour is captured here before any AssignButton can change it.
    /// </summary>
    void Awake()
    {
        anim = GetComponent<Animator>();
        if (lightObj != null)
        {
            lightSpr = lightObj.GetComponent<SpriteRenderer>();
            // Only the rgb of this colour is reused; Update and LightUp replace its alpha with
            // lightLevel.
            lightColor = lightSpr.color;
        }
        AssignLightSprite();
        if (textObject != null)
        {
            defaultTxtColor = textObject.color;
        }
    }

    /// <summary>
    /// Fades an active glow over time and hides it once the level reaches zero.
    /// </summary>
    void Update()
    {
        if ((lightObj != null) && lightObj.activeSelf)
         {
             // The scaled branch also rewrites the glow alpha and resets the caption to its
             // default colour each frame. The text therefore stays lit only while LightUp keeps
             // being called.
             if (!unscaledMode)
             {
                 if (lightLevel > 0f)
                 {
                     // At 60 fps with fadeOutSpeed 2, each frame removes about 0.033, so a 0.25
                     // glow is gone in about 8 frames.
                     lightLevel -= Time.deltaTime * fadeOutSpeed;
                 }
                 // Clamps any overshoot below zero, so the alpha written next is never negative.
                 if (lightLevel <= 0f)
                 {
                     lightLevel = 0f;
                     lightObj.SetActive(false);
                 }
                 Color col = lightColor;
                 lightSpr.color = new Color(col.r, col.g, col.b, lightLevel);
                 if (textObject != null)
                 {
                     textObject.color = defaultTxtColor;
                 }
             }
             else
             {
                 // The unscaled branch only counts the level down and hides the glow. It leaves
                 // the sprite colour as LightUp set it, and OnGUI switches the glow off in this
                 // mode as well.
                 if (lightLevel > 0f)
                 {
                     lightLevel -= Time.unscaledDeltaTime * fadeOutSpeed;
                 }
                 if (lightLevel <= 0f)
                 {
                     lightLevel = 0f;
                     lightObj.SetActive(false);
                 }
             }
         }
    }
 
    /// <summary>
    /// Puts rotation and sprite tint back to neutral, so the button reappears unrotated and white
    /// whatever state it was left in.
    /// </summary>
    void OnDisable()
    {
        tr.localRotation = Quaternion.Euler(0f, 0f, 0f);
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    /// <summary>
    /// In unscaledMode the glow and lit text colour are cleared on every OnGUI call, so they last
    /// only from a LightUp until the next GUI pass.
    /// </summary>
    void OnGUI()
    {
        if (unscaledMode)
        {
            if ((lightObj != null) && lightObj.activeSelf)
            {
                lightObj.SetActive(false);
                lightSpr.color = new Color(1f, 1f, 1f, 0f);
            }
            if (textObject != null)
            {
                textObject.color = defaultTxtColor;
            }
        }
    }

    /// <summary>
    /// Lays the button out from iVar and records iOwner, whose name later selects the OnClick
    /// action. textObject, tr and a child named "caption" carrying a TextContainer must exist, and
    /// textData.template must be a valid index into the sprite arrays and widths.
    /// </summary>
    public void AssignButton(txt_Button iVar, GameObject iOwner)
     {
        sCamera = Camera.main.GetComponent<s_Camera>();
        owner = iOwner;
        textData = iVar;
        textObject.text = textData.text;
        if (enabled)
        {
            // The shadow variant of the template becomes the button sprite; the glow copies it at
            // the end of this method.
            GetComponent<SpriteRenderer>().sprite = pTemplates_default_shadow[textData.template];
            if (textObject != null)
            {
                textObject.color = defaultTxtColor;
            }
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = pTemplates_grayscale_shadow[textData.template];
            if (textObject != null)
            {
                textObject.color = gsTxtColor;
            }
        }
        textObject.fontSize = textData.fontSize;
        textObject.characterSpacing = textData.spacing;
        textObject.lineSpacing = textData.leading;
        // s_Text.Aligment turns the record's horizontal and vertical alignment into one
        // TextMeshPro alignment value.
        textObject.alignment = s_Text.Aligment(textData.alignmentX, textData.alignmentY);
        textObject.enableWordWrapping = textData.wordWrap;
        tr.localScale = new Vector3(textData.scale.x, textData.scale.y, 1f);
        Transform textTr = textObject.transform;
        // The offset is added to the caption's first position, so calls through SetEnabled leave
        // it in place.
        if (captionPos == null) captionPos = textTr.localPosition;
        textTr.localPosition = captionPos.Value + new Vector3(textData.offSet.x, textData.offSet.y, 0f);
        textTr.localScale = new Vector3(textData.textScale.x, textData.textScale.y, 1f);
        // Read after the template sprite was chosen, so the caption width below follows that
        // template.
        Sprite sp = GetComponent<SpriteRenderer>().sprite;
        BoxCollider2D bc2d = GetComponent<BoxCollider2D>();
        if ((bc2d != null) && (widths.Length >= textData.template - 1))
        {
            // Template 3 gives 140 / 88.888, about 1.575 world units. Only the width changes; the
            // collider keeps its height.
            float w = (float)widths[textData.template] / 88.888f;
            bc2d.size = new Vector2(w, bc2d.size.y);
        }
        BoxCollider bc = GetComponent<BoxCollider>();
        if ((bc != null) && (widths.Length >= textData.template - 1))
        {
            float w = (float)widths[textData.template] / 88.888f;
            // The Vector2 is widened to the 3D collider's size with a z of 0, so its depth becomes
            // 0 here.
            bc.size = new Vector2(w, bc.size.y);
        }
        Transform trCaption = tr.Find("caption");
        TMPro.TextContainer tc = trCaption.GetComponent<TMPro.TextContainer>();
        // Caption box width is the sprite's pixel width divided by 60; a 120-pixel sprite gives a
        // 2-unit-wide text box.
        tc.width = sp.rect.width / 60f;
        // Runs last so the glow takes the template sprite and sorting order just set.
        AssignLightSprite();
    }

    /// <summary>
    /// Lines the glow up with the button: same position and sprite, drawn one sorting order above
    /// it, and hidden. Called from Awake, from AssignButton and by s_ChooseProfile.OpenEvent; any
    /// glow showing at the time is dropped.
    /// </summary>
    public void AssignLightSprite()
    {
        if (lightObj != null)
        {
            lightSpr = lightObj.GetComponent<SpriteRenderer>();
        }
        if ((lightObj != null) && (lightSpr != null))
        {
            lightObj.transform.position = tr.position;
            lightSpr.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
            lightSpr.sprite = GetComponent<SpriteRenderer>().sprite;
            lightObj.SetActive(false);
            lightLocalPos = lightObj.transform.localPosition;
        }
        if (greenLightObj != null)
        {
            greenLightObjSpr = greenLightObj.GetComponent<SpriteRenderer>();
            if (greenLightObjSpr != null)
            {
                // The green light only gets its sorting order here; its sprite and visibility are
                // left as they are.
                greenLightObjSpr.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
            }
        }
    }

    /// <summary>
    /// Feedback for a handled click, called only from OnClick. UnscaledTime lets the click
    /// animation run while Time.timeScale is 0.
    /// </summary>
    private void AnimateButton()
    {
        if (doSound)
        {
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
        }
        if (doAnimate)
        {
            anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            anim.Play("button_click");
        }
    }

    /// <summary>
    /// Returns true only when a handler ran. CheckInputButton stops at the first button that
    /// returns true.
    /// </summary>
    public bool OnClick()
    {
        bool result = false;
        if (enabled)
        {
            // A click is ignored while layer 0 is still in the click animation, unless doAnimate
            // is off and that animation is never started.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("button_click") || !doAnimate)
            {
                // The tutorial can veto the click. A button with no owner never acts.
                if (s_Tutorial.CheckForTutorialAction(TTutorialAction.ButtonClick, this) && (owner != null))
                {
                    // This test stands apart from the else-if chain below. The owner has a single
                    // name, so at most one branch of the two structures runs.
                    if (owner.name == "Game_GUI" && s_Common.CheckMouseBlock())
                    {
                        if (kind == TButtonKind.Menu) { owner.GetComponent<s_Game_GUI>().Pause(); result = true; }
                        else
                            if (kind == TButtonKind.Task) { owner.GetComponent<s_Game_GUI>().sPopup.Open(false); result = true; }
                    }
                    if (owner.name == "Popup")
                    {
                        if (s_Common.CheckMouseBlock(TCheckMouseBlock.Popup))
                        {
                            if (kind == TButtonKind.Close) { result = true; }
                        }
                    }
                    else
                        if (owner.name == "ResultMessage")
                        {
                            if (s_Common.CheckMouseBlock(TCheckMouseBlock.Result))
                            {
                                switch (kind)
                                {
                                    case TButtonKind.Menu:
                                        // Finishing the game: the player stands at or past the
                                        // last entry of levels, the last entry is above 0, and the
                                        // outro has not played. For 20 levels that means level >=
                                        // 19 and levels[19] > 0. The flag is saved before the
                                        // scene change, so the outro plays once.
                                        if (s_Player.level >= s_Player.levels.Length - 1 && !s_Player.gameWasFinished && s_Player.levels[s_Player.levels.Length - 1] > 0)
                                        {
                                            s_Player.gameWasFinished = true;
                                            s_Player.Save();
                                            s_Fade.ChangeScene("Story_Outro", "middle", false);
                                        }
                                        else
                                        {
                                            s_Fade.ChangeScene("Map", "middle", false);
                                        }
                                        result = true;
                                        break;
                                    case TButtonKind.Replay:
                                        // Replay reloads whatever scene is active, by name.
                                        string sceneName = SceneManager.GetActiveScene().name;
                                        s_Fade.ChangeScene(sceneName, "middle", false);
                                        result = true;
                                        break;
                                }
                            }
                        }
                        else
                            if (owner.name == "Map_GUI")
                            {
                                if (s_Common.CheckMouseBlock())
                                {
                                    // The main menu action here goes through s_Map_Fade's exit,
                                    // and options and awards open on the map GUI.
                                    if (kind == TButtonKind.Menu) { s_Map_Fade.instance.ExitToMenu(); result = true; }
                                    else
                                        if (kind == TButtonKind.Options) { owner.GetComponent<s_Map_GUI>().optionsObj.SetActive(true); result = true; }
                                        else
                                            if (kind == TButtonKind.Awards) { owner.GetComponent<s_Map_GUI>().sAwards.Open(); result = true; }
                                }
                            }
                            else
                                if (owner.name == "MM_GUI")
                                {
                                    if (s_Common.CheckMouseBlock())
                                    {
                                        if (kind == TButtonKind.Play) { s_MM_Fade.instance.Play(); result = true; }
                                        else
                                            if (kind == TButtonKind.Options) { owner.GetComponent<s_MM_GUI>().optionsObj.SetActive(true); result = true; }
                                            else
                                                if (kind == TButtonKind.Exit) { s_Common.instance.ShowMessage(s_Common.instance.messages.exitGame); result = true; }
                                                else
                                                    if (kind == TButtonKind.OpenLevels)
                                                    {
                                                        // Unlocks every level but the last by raising
                                                        // entries at or below 0 to 1, then saves. For
                                                        // example, {0, 2, 0, 0} becomes {1, 2, 1, 0}.
                                                        var c = s_Player.levels.Length; for (var i = 0; i < c - 1; i++)
                                                        {
                                                            if (s_Player.levels[i] <= 0) s_Player.levels[i] = 1;
                                                        }
                                                        s_Player.Save(); result = true;
                                                    }
                                    }
                                }
                                else
                                    if (owner.name == "ChooseProfile")
                                    {
                                        if (s_Common.CheckMouseBlock(TCheckMouseBlock.ChooseProfile))
                                        {
                                            // The profile picker's four buttons map one-to-one
                                            // onto s_ChooseProfile's actions.
                                            if (kind == TButtonKind.Close) { owner.GetComponent<s_ChooseProfile>().Close(); result = true; }
                                            else
                                                if (kind == TButtonKind.Create) { owner.GetComponent<s_ChooseProfile>().CreateNew(); result = true; }
                                                else
                                                    if (kind == TButtonKind.Choose) { owner.GetComponent<s_ChooseProfile>().ChooseCurrent(); result = true; }
                                                    else
                                                        if (kind == TButtonKind.Delete) { owner.GetComponent<s_ChooseProfile>().DeleteCurrent(); result = true; }
                                        }
                                    }
                                    else
                                        if (owner.name == "EnterName")
                                        {
                                            if (s_Common.CheckMouseBlock(TCheckMouseBlock.EnterName))
                                            {
                                                // Closing abandons the name entry, and Ok applies
                                                // it.
                                                if (kind == TButtonKind.Close) { owner.GetComponent<s_EnterName>().Close(); result = true; }
                                                else
                                                    if (kind == TButtonKind.Ok) { owner.GetComponent<s_EnterName>().Apply(); result = true; }
                                            }
                                        }
                                        else
                                            if (owner.name == "Options")
                                            {
                                                if (s_Common.CheckMouseBlock(TCheckMouseBlock.Options))
                                                {
                                                    if (kind == TButtonKind.Close) { owner.GetComponent<s_Options>().Close(); result = true; }
                                                    else
                                                        if (kind == TButtonKind.Credits)
                                                        {
                                                            // Stores the current scene so the credits can return
                                                            // to it. Time runs again, as the pause menu's other
                                                            // ways out do when their fade ends.
                                                            Time.timeScale = 1f;
                                                            s_Credits.backScene = SceneManager.GetActiveScene().name;
                                                            s_Loading.ChangeScene("Credits");
                                                            result = true;
                                                        }
                                                }
                                            }
                                            else
                                                if (owner.name == "IGM")
                                                {
                                                    // Replay, map exit and menu exit only raise a
                                                    // confirmation message. Finish closes the menu and
                                                    // opens the result message directly.
                                                    if (s_Common.CheckMouseBlock(TCheckMouseBlock.Igm))
                                                    {
                                                        switch (kind)
                                                        {
                                                            case TButtonKind.Close: owner.GetComponent<s_IGM>().Close(); result = true; break;
                                                            case TButtonKind.Options: owner.GetComponent<s_IGM>().Options(); result = true; break;
                                                            case TButtonKind.Replay: s_Common.instance.ShowMessage(s_Common.instance.messages.iGM_Replay); result = true; break;
                                                            case TButtonKind.Map: s_Common.instance.ShowMessage(s_Common.instance.messages.iGM_ExitToMap); result = true; break;
                                                            case TButtonKind.Menu: s_Common.instance.ShowMessage(s_Common.instance.messages.iGM_ExitToMenu); result = true; break;
                                                            case TButtonKind.Finish: result = true;
                                                                owner.GetComponent<s_IGM>().Close();
                                                                s_Game_GUI.instance.sResultMsg.Open(true);
                                                                break;
                                                        }
                                                    }
                                                }
                                                else
                                                    if (owner.name == "Message")
                                                    {
                                                      // The message box decides for itself; no mouse-block
                                                      // check is made here, and its return value becomes
                                                      // this click's result.
                                                      result = owner.GetComponent<s_Message>().OnClick(kind);
                                                    }
                                                    else
                                                        if (owner.name == "Scenes")
                                                        {
                                                            // Story scene buttons act whatever their kind. The
                                                            // intro goes on to the map; any other story goes
                                                            // to the credits and then on to the main menu.
                                                            s_Common.isStoryNow = 0;
                                                            s_StoryCommon sStory = owner.GetComponent<s_StoryCommon>();
                                                            // Without an s_StoryCommon the story state is still
                                                            // cleared, but the click reports false and plays no
                                                            // feedback.
                                                            if (sStory != null)
                                                            {
                                                                if (sStory.kind == TStoryKind.Intro)
                                                                {
                                                                    s_Fade.ChangeScene("Map", "slow", false);
                                                                }
                                                                else
                                                                {
                                                                    s_Credits.backScene = "MainMenu";
                                                                    s_Loading.ChangeScene("Credits");
                                                                }
                                                                result = true;
                                                            }
                                                        }
                                                        else
                                                            if (owner.name == "Credits")
                                                            {
                                                                // Credits accept Close only when isCreditsNow is 2;
                                                                // no mouse-block check is made.
                                                                if (s_Common.isCreditsNow == 2)
                                                                {
                                                                    if (kind == TButtonKind.Close) { owner.GetComponent<s_Credits>().Close(); result = true; }
                                                                }
                                                            }
                                                            else
                                                                if (owner.name == "Awards")
                                                                {
                                                                    // The awards screen accepts only Close and makes no
                                                                    // block or state check.
                                                                    if (kind == TButtonKind.Close)
                                                                    {
                                                                        owner.GetComponent<s_Awards>().Close();
                                                                        result = true;
                                                                    }
                                                                }
                }
            }
        }

        // Sound and animation follow only a handled click, so vetoed or blocked clicks stay
        // silent.
        if (result) 
        { 
            AnimateButton(); 
        }
        return result;
    }

    /// <summary>
    /// Changing enabled rebuilds the whole button through AssignButton.
    /// </summary>
    public void SetEnabled(bool value)
    {
        enabled = value;
        // textData and owner must already hold values from an earlier AssignButton, because both
        // are passed back in unchanged.
        AssignButton(textData, owner);
    }

    /// <summary>
    /// Returns true when the glow was lit. Each call resets the level to lightUpMaxLevel,
    /// restarting the fade.
    /// </summary>
    public bool LightUp()
    {
        bool result = false;
        if ((lightObj != null) && CheckForLightUp())
        {
            if (!lightObj.activeSelf)
            {
                int hs = this.GetHashCode();
                // Sound needs both a hidden glow and a control other than the last one hovered. A
                // pointer resting on one button stays silent even after its glow fades out.
                if ((lastOverButtonHash != hs) && doSound)
                {
                    s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_over);
                }
            }
            lightLevel = lightUpMaxLevel; if (!lightObj.activeSelf)
            {
                lightObj.SetActive(true);
                if (unscaledMode)
                {
                    // In unscaledMode the glow is placed back over the button each time it
                    // reappears.
                    lightObj.transform.position = tr.position;
                }
            }
            Color col = lightColor;
            lightSpr.color = new Color(col.r, col.g, col.b, lightLevel);
            if (textObject != null) textObject.color = lightTxtColor;
            result = true;
        }
        // Recorded even when the button could not light, so moving on to any other control counts
        // as new.
        lastOverButtonHash = this.GetHashCode();
        return result;
    }

    /// <summary>
    /// Lets a button light only when it is enabled and its owner's screen accepts input. &amp;&amp;
    /// binds tighter than ||, so each line is one self-contained condition. MM_GUI, Game_GUI and
    /// Map_GUI need only the mouse-block check, while Message and Scenes need only their state to
    /// be 2. Options uses TOptionsNow.On, and owners named nowhere here never light. For the
    /// profile chooser, 2 is the value OpenEvent sets once the screen is open.
    /// </summary>
    private bool CheckForLightUp()
    {
        if (enabled && (owner != null))
        {
            if (owner.name == "MM_GUI" && s_Common.CheckMouseBlock() ||
                owner.name == "Message" && s_Common.isMessageNow == 2 ||
                owner.name == "ResultMessage" && s_Common.CheckMouseBlock(TCheckMouseBlock.Result) && s_Common.isResultMessageNow == 2 ||
                owner.name == "Game_GUI" && s_Common.CheckMouseBlock() ||
                owner.name == "IGM" && s_Common.CheckMouseBlock(TCheckMouseBlock.Igm) && s_Common.isIgmNow == 2 ||
                owner.name == "Popup" && s_Common.CheckMouseBlock(TCheckMouseBlock.Popup) && s_Common.isPopupNow == 2 ||
                owner.name == "Map_GUI" && s_Common.CheckMouseBlock() ||
                owner.name == "Options" && s_Common.CheckMouseBlock(TCheckMouseBlock.Options) && s_Common.isOptionsNow == (int)TOptionsNow.On ||
                owner.name == "Awards" && s_Common.CheckMouseBlock(TCheckMouseBlock.Awards) && s_Common.isAwardsNow == 2 ||
                owner.name == "Help" && s_Common.CheckMouseBlock(TCheckMouseBlock.Help) && s_Common.isHelpNow == 2 ||
                owner.name == "Credits" && s_Common.CheckMouseBlock(TCheckMouseBlock.Credits) && s_Common.isCreditsNow == 2 ||
                owner.name == "ChooseProfile" && s_Common.CheckMouseBlock(TCheckMouseBlock.ChooseProfile) && s_Common.isChooseProfileNow == 2 ||
                owner.name == "EnterName" && s_Common.CheckMouseBlock(TCheckMouseBlock.EnterName) && s_Common.isEnterNameNow == 2 ||
                owner.name == "Scenes" && s_Common.isStoryNow == 2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A zero-direction ray is a point test. Every collider tagged "Button" under v lights, not
    /// just the topmost, and each must carry an s_Button.
    /// </summary>
    public static void CheckMouseOver(Vector2 v)
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(v, Vector2.zero);
        foreach (RaycastHit2D hit in hits)
        {
            if (hit.transform != null)
            {
                if (hit.collider.gameObject.tag == "Button")
                {
                    hit.collider.GetComponent<s_Button>().LightUp();
                }
            }
        }
    }

    /// <summary>
    /// Acts only on the frame Fire1 goes down, converting the mouse position to world space through
    /// the main camera. Among the buttons hit, the first in the returned order whose OnClick
    /// returns true wins, and the rest are not clicked.
    /// </summary>
    public static bool CheckInputButton()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Vector3 vPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D[] hits = Physics2D.RaycastAll(vPoint, Vector2.zero);
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.transform != null)
                {
                    if (hit.collider.gameObject.tag == "Button")
                    {
                        if (hit.collider.gameObject.GetComponent<s_Button>().OnClick())
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
}
