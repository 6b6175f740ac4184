// The boot scene with the persistent Common object, and the screens of the boot chain:
// ChangeResolution, SplashScreen and Loading.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using static Build;

/// <summary>
/// Registers builders for the boot chain's scenes with EngineHost under the names the scripts load,
/// and makes the Common object with everything s_Common reaches through its fields.
/// </summary>
static class CommonScenes
{
    public static void Register()
    {
        // Boot is the scene GameHost.Start loads unless --benchmark is given, so Common and its
        // children are built before any later scene.
        EngineHost.RegisterScene("Boot", Boot);
        EngineHost.RegisterScene("ChangeResolution", () => Obj("ChangeResolution").AddComponent<s_ChangeResolution>());
        EngineHost.RegisterScene("SplashScreen", Splash);
        EngineHost.RegisterScene("Loading", Loading);
    }

    static void Boot()
    {
        var common = Obj("Common");
        var sCommon = common.AddComponent<s_Common>();
        // The instance field copies the static flag that GameHost.Start sets from --edit before it
        // loads this scene.
        sCommon.editLevel = s_Common.editLevelMode;
        var fadeObj = Obj("Fade", common.transform);
        var fade = fadeObj.AddComponent<s_Fade>();
        fade.fade_rect = SprObj("fade_rect", fadeObj.transform);
        // Events with no @time fall at the clip's end, so OnHide fires at 0.3 or 0.6 seconds and
        // OnShow at 0.3.
        fade.anim = Animator(fadeObj, Clip("Fade_idle", 0f), Clip("Fade_out_middle", 0.3f, "OnHide"),
            Clip("Fade_out_slow", 0.6f, "OnHide"), Clip("Fade_in_startlevel", 0.3f, "OnShow"));
        fade.anim.updateMode = AnimatorUpdateMode.UnscaledTime;   // the pause menu leaves with the game stopped
        sCommon.sFade = fade;
        sCommon.messages = Messages();
        sCommon.pNewAward = NewAward();
        Audio(common.transform);
        var cursor = SprObj("Cursor", common.transform);
        cursor.AddComponent<s_Cursor>().tr = cursor.transform;
        Obj("LoadSoundData").AddComponent<s_LoadSoundData>();
    }

    // One window prefab per TMessages field: questions have Yes and No, notices Ok.
    static TMessages Messages()
    {
        // Held as object so each FieldInfo.SetValue writes into the one instance the final cast
        // reads back; if TMessages is a value type, passing the variable itself would box a new
        // copy on every call and the writes would be lost.
        object messages = new TMessages();
        foreach (FieldInfo f in typeof(TMessages).GetFields())
        {
            // Each field name must match a TMessageName member, ignoring case, or Enum.Parse
            // throws ArgumentException out of Boot.
            var name = (TMessageName)Enum.Parse(typeof(TMessageName), f.Name, true);
            var go = Prefab("Message_" + f.Name);
            var anim = Animator(go, Clip("message_idle", 0f), Clip("message_open", 0.2f, "OpenEvent"),
                Clip("message_close", 0.2f, "CloseEvent"));
            var txt = Text("text", go.transform, 0f, 19f);
            var msg = go.AddComponent<s_Message>();
            msg.messageName = name;
            msg.anim = anim;
            msg.txt = txt;
            // Relies on the enum's order: every member declared up to DeleteProfile is a question
            // with Yes at x -1.5 and No at x 1.5, and every later one is a notice with a single
            // centred Ok.
            if (name <= TMessageName.DeleteProfile)
            {
                msg.sBtnYes = Button("Yes", go.transform, TButtonKind.Yes, -1.5f, 18f);
                msg.sBtnNo = Button("No", go.transform, TButtonKind.No, 1.5f, 18f);
            }
            else
                msg.sBtnOk = Button("Ok", go.transform, TButtonKind.Ok, 0f, 18f);
            f.SetValue(messages, go);
        }
        return (TMessages)messages;
    }

    static GameObject NewAward()
    {
        var go = Prefab("NewAward");
        // autoPlay makes award_new the clip played on enable; its FinishEvent falls at the end,
        // two seconds in.
        Anim(go, true, Clip("award_new", 2f, "FinishEvent"));
        var aw = go.AddComponent<s_Award_New>();
        aw.icon = Spr(Obj("icon", go.transform));
        aw.titleText = Text("title", go.transform);
        aw.textText = Text("text", go.transform);
        aw.valueText = Text("value", go.transform);
        aw.pIcons = new TAwardIconSprite[10];
        // Writing medals through the array element changes it in place because the element is a
        // variable; if TAwardIconSprite is a class, the new elements are null and this throws.
        for (int i = 0; i < aw.pIcons.Length; i++) aw.pIcons[i].medals = Sprites(4);
        aw.titleColors = new[] { Color.white, Color.white, Color.white, Color.white };
        aw.textColors = new[] { Color.white, Color.white, Color.white, Color.white };
        return go;
    }

    // s_Audio with its "Sfx", "Ambience" and "Music" children, one source per effect, blank clips.
    static void Audio(Transform parent)
    {
        var go = Obj("Audio", parent);
        var audio = go.AddComponent<s_Audio>();
        var sfxRoot = Obj("Sfx", go.transform);
        // Boxed for the same reason as in Messages; each TSfxNames field gets an AudioSource child
        // of Sfx named after it, holding a one-second blank clip.
        object sfx = new TSfxNames();
        foreach (FieldInfo f in typeof(TSfxNames).GetFields())
            f.SetValue(sfx, Source(f.Name, sfxRoot.transform, Sound(f.Name)));
        audio.sfx = (TSfxNames)sfx;
        object clips = new TClips();
        foreach (FieldInfo f in typeof(TClips).GetFields())
            f.SetValue(clips, Numbered(f.Name + "_", 8));
        audio.clips = (TClips)clips;
        var ambRoot = Obj("Ambience", go.transform);
        audio.ambience = new TAmbience { index = -1, ambience = new[] {
            Source("ambience_0", ambRoot.transform, null, true), Source("ambience_1", ambRoot.transform, null, true) } };
        audio.ambiences_clips = new TAmbiences { ambience_menu = Sound("ambience_menu", 60f), ambience_map = Sound("ambience_map", 60f),
            ambience_game = Numbered("ambience_game_", 5) };
        var musRoot = Obj("Music", go.transform);
        var music = new AudioSource[2];
        audio.musicAnim = new Animator[2];
        audio.mus_lowPass = new AudioLowPassFilter[2];
        // Each of the two looping music sources gets its own Animator and a low-pass filter that
        // starts disabled.
        for (int i = 0; i < 2; i++)
        {
            music[i] = Source("music_" + i, musRoot.transform, null, true);
            audio.musicAnim[i] = Animator(music[i].gameObject, Clip("music_idle", 0f), Clip("music_fade_in", 1f), Clip("music_fade_out", 1f));
            audio.mus_lowPass[i] = music[i].gameObject.AddComponent<AudioLowPassFilter>();
            audio.mus_lowPass[i].enabled = false;
        }
        audio.music = new TMusic { index = -1, music = music };
        audio.music_tracks = new TMusicTracks { music_menu = Sound("music_menu", 60f), music_map = Sound("music_map", 60f),
            music_game = Numbered("music_game_", 5) };
        audio.mixer = new AudioMixer();
    }

    /// <summary>
    /// Numbered("music_game_", 5) gives music_game_0 to music_game_4, each sixty seconds long; a
    /// name starting with clip gives one-second clips.
    /// </summary>
    static AudioClip[] Numbered(string name, int count)
    {
        var list = new AudioClip[count];
        for (int i = 0; i < count; i++) list[i] = Sound(name + i, name.StartsWith("clip") ? 1f : 60f);
        return list;
    }

    static void Splash()
    {
        Camera();
        var root = Obj("SplashScreen");
        var splash = root.AddComponent<s_SplashScreen>();
        // Both logos start inactive, and their Animations do not play automatically;
        // s_SplashScreen holds both objects and their scripts.
        var logo = Inactive(SprObj("Logo", root.transform));
        var sLogo = logo.AddComponent<s_Logo>();
        // logo runs the whole timeline: StartEvent at 0, MiddleEvent at 0.5, StartFadeOutEvent at
        // 1 and FinishEvent at its end, 1.5. logo_middle and logo_fadeout repeat its tail with the
        // times moved earlier by 0.5 and by 1 second.
        sLogo.anim = Anim(logo, false, Clip("logo", 1.5f, "StartEvent@0", "MiddleEvent@0.5", "StartFadeOutEvent@1", "FinishEvent"),
            Clip("logo_middle", 1f, "MiddleEvent@0", "StartFadeOutEvent@0.5", "FinishEvent"),
            Clip("logo_fadeout", 0.5f, "StartFadeOutEvent@0", "FinishEvent"));
        var cydatec = Inactive(SprObj("StudioLogo", root.transform));
        // Replaces the blank sprite with one over a 512 by 256 texture; at 100 pixels per unit it
        // spans 5.12 by 2.56 units around its centre.
        cydatec.GetComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(new Texture2D(512, 256, TextureFormat.ARGB32, false)
            { name = "studio_logo" }, new Rect(0f, 0f, 512f, 256f), new Vector2(0.5f, 0.5f), 100f);
        var sCydatec = cydatec.AddComponent<s_CYDATEC_Logo>();
        sCydatec.sfx = cydatec.AddComponent<AudioSource>();
        sCydatec.sfx.clip = Sound("cydatec", 2f);
        // The first clip, two seconds long, fires PlaySoundEvent at 0, CanSkipEvent at 0.3,
        // MiddleEvent at 1, PreFinishEvent at 1.5 and FinishEvent at 2; the other two clips carry
        // the same tail shifted to start at 0.
        sCydatec.anim = Anim(cydatec, false,
            Clip("cydatec_logo_0", 2f, "PlaySoundEvent@0", "CanSkipEvent@0.3", "MiddleEvent@1", "PreFinishEvent@1.5", "FinishEvent"),
            Clip("cydatec_logo_middle", 1f, "MiddleEvent@0", "PreFinishEvent@0.5", "FinishEvent"),
            Clip("cydatec_logo_prefinish", 0.5f, "PreFinishEvent@0", "FinishEvent"));
        splash.logoObj = logo;
        splash.logoSprRend = logo.GetComponent<SpriteRenderer>();
        splash.sLogo = sLogo;
        splash.cydatecObj = cydatec;
        splash.sCydatec = sCydatec;
    }

    static void Loading()
    {
        Camera();
        var go = Obj("Loading");
        // The fade-in plays on enable and fires FinishFadeIn at its end, 0.3 seconds in.
        Anim(go, true, Clip("loading_fade_in", 0.3f, "FinishFadeIn"));
        var loading = go.AddComponent<s_Loading>();
        loading.logotip_en = SprObj("logotip_en", go.transform);
        loading.logotip_ru = SprObj("logotip_ru", go.transform);
        loading.logotip_de = SprObj("logotip_de", go.transform);
        loading.progressTxt = Text("progress", go.transform, 0f, -3f);
    }
}
