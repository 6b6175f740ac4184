// The main menu scene: the menu buttons, the welcome panel, Choose Profile, Enter Name and the
// options window, which the map and the levels also hold.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Build;

static class MenuScene
{
    /// <summary>
    /// The Build passed here is MenuScene.Build, the method below; as a class member it takes
    /// precedence over the static Build class imported by the using directive.
    /// </summary>
    public static void Register() => EngineHost.RegisterScene("MainMenu", Build);

    /// <summary>
    /// The order is camera, then the MainMenu object with its menu and input scripts, then the
    /// fade, then the GUI. Each GUI child is created under gui.transform and handed to s_MM_GUI
    /// through a field.
    /// </summary>
    static void Build()
    {
        Camera("mm_camera_play");
        var menu = Obj("MainMenu");
        menu.AddComponent<s_MainMenu>();
        menu.AddComponent<s_Input_Menu>();
        var fade = Obj("MM_Fade");
        var mmFade = fade.AddComponent<s_MM_Fade>();
        mmFade.anim = Anim(fade, true, Clip("mm_fade_in", 0.5f, "FinishFadeIn"), Clip("mm_fade_out", 0.5f, "FinishFadeOut"),
            Clip("mm_quit_fade", 0.5f, "FinishQuitFade"));

        var gui = Obj("MM_GUI");
        var mm = gui.AddComponent<s_MM_GUI>();
        mm.anim = Anim(gui, false, Clip("mm_gui_show", 0.5f, "FinishShowAnimEvent"), Loop("mm_gui_idle"), Clip("mm_gui_hide", 0.3f));
        // The three menu buttons form one column at x -6, one unit apart: Play at y 2, Options at
        // 1 and Exit at 0.
        mm.startButtonObj = Button("Play", gui.transform, TButtonKind.Play, -6f, 2f);
        mm.optionsButtonObj = Button("Options", gui.transform, TButtonKind.Options, -6f, 1f);
        mm.exitButtonObj = Button("Exit", gui.transform, TButtonKind.Exit, -6f, 0f);
        // All three logo variants share the same point, (-6, 4), two units above the Play button.
        mm.logotip_en = SprObj("logotip_en", gui.transform, -6f, 4f);
        mm.logotip_ru = SprObj("logotip_ru", gui.transform, -6f, 4f);
        mm.logotip_de = SprObj("logotip_de", gui.transform, -6f, 4f);
        // At x 10 the options window sits to the right of the button column at -6. The map and the
        // levels build the same window through the public Options method.
        mm.optionsObj = Options(gui.transform, 10f, 0f);
        mm.welcomeMessage = Welcome(gui.transform);
        mm.chooseProfile = ChooseProfile(gui.transform);
        mm.enterName = EnterName(gui.transform);
    }

    static GameObject Welcome(Transform parent)
    {
        var go = Obj("WelcomeMessage", parent, -6f, -3f);
        Box(go, 3f, 1f, "WelcomePanel");
        var w = go.AddComponent<s_WelcomeMessage>();
        w.titleObj = Text("title", go.transform, 0f, 0.2f).gameObject;
        w.textObj = Text("text", go.transform, 0f, -0.2f).gameObject;
        w.lightObj = Inactive(SprObj("light", go.transform));
        w.lightSpr = w.lightObj.GetComponent<SpriteRenderer>();
        return go;
    }

    // The profile list: eight name rows from y 6.5 (the last) to 13.5 (the first), one unit each,
    // inside the panel's collider; rect holds its left, bottom, right and top edges.
    static s_ChooseProfile ChooseProfile(Transform parent)
    {
        // Choose Profile is placed ten units above the menu and Enter Name ten units below it.
        // Both start inactive.
        var go = Inactive(Obj("ChooseProfile", parent, 0f, 10f));
        Box(go, 6f, 8f, "ChooseProfile");
        var cp = go.AddComponent<s_ChooseProfile>();
        cp.anim = Animator(go, Clip("cp_idle", 0f), Clip("cp_open", 0.3f, "OpenEvent"), Clip("cp_close", 0.3f, "CloseEvent"));
        cp.titleObj = Text("title", go.transform, 0f, 4.5f).gameObject;
        cp.namesText = new TextMeshPro[8];
        // Row i sits at local y 3.5 - i, so name_0 is at 3.5 and name_7 at -3.5, inside the
        // panel's eight-unit-high box (±4).
        for (int i = 0; i < 8; i++) cp.namesText[i] = Text("name_" + i, go.transform, 0f, 3.5f - i);
        // count matches the length of namesText, so changing the number of rows means changing
        // both.
        cp.count = 8;
        cp.rect = new Rect(-3f, 6f, 3f, 14f);
        cp.lightedColor = new Color(1f, 1f, 0.5f, 1f);
        cp.chosenColor = new Color(0.5f, 1f, 0.5f, 1f);
        cp.lightObj = SprObj("light", go.transform);
        cp.lightTr = cp.lightObj.transform;
        cp.sBtn_create = Button("Create", go.transform, TButtonKind.Create, 6f, 2.5f);
        cp.sBtn_choose = Button("Choose", go.transform, TButtonKind.Choose, 6f, 1.5f);
        cp.sBtn_delete = Button("Delete", go.transform, TButtonKind.Delete, 6f, 0.5f);
        // The Close buttons of all three windows, and the Ok button of Enter Name, get their
        // window as a last argument. Create, Choose and Delete are built without it.
        Button("Close", go.transform, TButtonKind.Close, 6f, 3.5f, go);
        // The bar's height of 8 equals the panel's box height, so its knob range of -4 to 4 spans
        // the panel.
        cp.sVertTb = ScrollBar(go.transform, 4f, 8f);
        // This back-reference is the only link from the scrollbar to the profile list.
        cp.sVertTb.sChooseProfile = cp;
        return cp;
    }

    // A vertical scrollbar of this height, its knob moving over the whole of it.
    public static s_VerticalTrackBar ScrollBar(Transform parent, float x, float height)
    {
        var bar = Obj("Scrollbar", parent, x, 0f);
        Box(bar, 0.5f, height, "VerticalTrackbar");
        var vtb = bar.AddComponent<s_VerticalTrackBar>();
        vtb.knobTr = SprObj("knob", bar.transform).transform;
        // Because the bar is centred at y 0 of its parent, ±height/2 is exactly the extent of its
        // box. For example, a height of 8 gives -4 to 4.
        vtb.minY = -height / 2f;
        vtb.maxY = height / 2f;
        return vtb;
    }

    static s_EnterName EnterName(Transform parent)
    {
        // Unlike the other two windows, Enter Name gets no Box collider of its own.
        var go = Inactive(Obj("EnterName", parent, 0f, -10f));
        var en = go.AddComponent<s_EnterName>();
        en.anim = Animator(go, Loop("en_idle"), Clip("en_open", 0.3f, "OpenEvent"), Clip("en_close", 0.3f, "CloseEvent"));
        en.title = Text("title", go.transform, 0f, 1f).gameObject;
        en.txt = Text("name", go.transform);
        en.txt.fontSize = 18f;
        en.inputFld = Obj("input", go.transform).AddComponent<InputField>();
        // The lambda drops the new text value and only calls ValueChanged, so the text is not
        // passed on.
        en.inputFld.onValueChanged.AddListener(value => en.ValueChanged());
        var blink = SprObj("blink", go.transform);
        en.blinkTr = blink.transform;
        // The blink sprite has its own animator, separate from the window's, with a looping blink
        // and a zero-length hide clip.
        en.blinkAnim = Animator(blink, Loop("en_blink"), Clip("en_blink_hide", 0f));
        Button("Ok", go.transform, TButtonKind.Ok, 2f, -1f, go);
        Button("Close", go.transform, TButtonKind.Close, 3f, 1f, go);
        return en;
    }

    // The options window at (x, y), inactive until a menu opens it; its collider, tagged
    // "Options", keeps clicks inside it from closing it. Its controls have colliders for both
    // raycasts: the menus cast in 3D, the levels in 2D.
    public static GameObject Options(Transform parent, float x, float y)
    {
        var go = Inactive(Obj("Options", parent, x, y));
        Box(go, 8f, 8f, "Options");
        Box2D(go, 8f, 8f);
        // The animator is created before s_Options is added and is assigned to it afterwards.
        var anim = Animator(go, Clip("options_idle", 0f), Clip("options_open", 0.3f, "OpenEvent"), Clip("options_close", 0.3f, "CloseEvent"));
        var o = go.AddComponent<s_Options>();
        o.anim = anim;
        o.titleObj = Text("title", go.transform, 0f, 3.5f).gameObject;
        // The music label at y 2 and the sound label at y 1 line up with the two volume bars
        // created below at the same heights.
        o.musicTitleObj = Text("music", go.transform, -3f, 2f).gameObject;
        o.sfxTitleObj = Text("sound", go.transform, -3f, 1f).gameObject;
        // These three labels at y -0.5 sit above their checkboxes at y -1, with matching x values
        // of -2, 0 and 2.
        o.fullscreenTitleObj = Text("fullscreen_title", go.transform, -2f, -0.5f).gameObject;
        o.cursorTitleObj = Text("cursor_title", go.transform, 0f, -0.5f).gameObject;
        o.tutorialTitleObj = Text("tutorial_title", go.transform, 2f, -0.5f).gameObject;
        // The two bars are not kept on s_Options. Each one carries its own isMusic flag, which
        // tells music from sound.
        TrackBar("MusicVolume", go.transform, true, 2f);
        TrackBar("SoundVolume", go.transform, false, 1f);
        o.cbFullscreen = CheckBox("Fullscreen", go.transform, TButtonKind.Fullscreen, -2f);
        o.cbCursor = CheckBox("Cursor", go.transform, TButtonKind.Cursor, 0f);
        o.cbTutorial = CheckBox("Tutorial", go.transform, TButtonKind.Tutorial, 2f);
        o.sBtnCredits = Button("Credits", go.transform, TButtonKind.Credits, 0f, -3f);
        Button("Close", go.transform, TButtonKind.Close, 3.5f, 3.5f, go);
        return go;
    }

    // A volume bar four units wide: a click at its left end gives 0, at its right end 1.
    static void TrackBar(string name, Transform parent, bool music, float y)
    {
        // With its centre at x 1 and a width of 4, the bar covers x -1 to 3 within the window, to
        // the right of its label at -3.
        var go = Obj(name, parent, 1f, y);
        Box(go, 4f, 0.5f, "Trackbar");
        Box2D(go, 4f, 0.5f);
        var tb = go.AddComponent<s_TrackBar>();
        tb.isMusic = music;
        tb.knobTr = SprObj("knob", go.transform).transform;
        // ±2 is half the bar's width of 4, so the knob's range matches the box edges at the bar's
        // left and right ends.
        tb.minX = -2f;
        tb.maxX = 2f;
    }

    static s_CheckBox CheckBox(string name, Transform parent, TButtonKind kind, float x)
    {
        // Every checkbox row sits at y -1 of the options window; only x differs.
        var go = Obj(name, parent, x, -1f);
        Box(go, 0.6f, 0.6f, "Checkbox");
        Box2D(go, 0.6f, 0.6f);
        var box = SprObj("box", go.transform);
        var light = Inactive(SprObj("light", go.transform));
        var cb = go.AddComponent<s_CheckBox>();
        cb.kind = kind;
        cb.boxSprRend = box.GetComponent<SpriteRenderer>();
        cb.boxTr = box.transform;
        cb.lightObj = light;
        cb.lightSpr = light.GetComponent<SpriteRenderer>();
        cb.checkedSprite = Sprite();
        cb.unCheckedSprite = Sprite();
        cb.checkedSprite_lighted = Sprite();
        cb.unCheckedSprite_lighted = Sprite();
        cb.anim = Animator(go, Clip("checkbox_idle", 0f));
        // The click clip is added as an extra state that names checkbox_idle, the state the
        // animator was built with.
        cb.anim.runtimeAnimatorController.AddState("checkbox_click", Clip("checkbox_click", 0.2f), "checkbox_idle");
        return cb;
    }
}
