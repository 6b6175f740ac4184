// What the host prints: the active scene, the texts shown, the open windows, the music, the screen
// and the player, as lines; after each command the lines that changed and the effects played.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using TMPro;

public static class HostScreen
{
    // Windows that stay in place when closed (their close animation takes them out of view).
    static readonly Dictionary<string, FieldInfo> panels = new Dictionary<string, FieldInfo>
    {
        { "ChooseProfile", typeof(s_Common).GetField("isChooseProfileNow") },
        { "IGM", typeof(s_Common).GetField("isIgmNow") },
    };

    public static List<string> Snapshot()
    {
        // The scene line always comes first, because Passing compares element 0 to detect a scene
        // change.
        var lines = new List<string> { "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
        // Any public static int field on s_Common whose name starts with "is" is reported
        // automatically while it is nonzero.
        foreach (FieldInfo f in typeof(s_Common).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (f.FieldType == typeof(int) && f.Name.StartsWith("is") && (int)f.GetValue(null) != 0)
                lines.Add("state " + f.Name + "=" + f.GetValue(null));
        foreach (GameObject go in EngineHost.AllObjects)
        {
            var t = go.GetComponent<TMP_Text>();
            // A text is skipped if it is inactive, empty, fully transparent, or inside a closed
            // window listed in panels.
            if (t == null || !go.activeInHierarchy || string.IsNullOrEmpty(t.text) || t.color.a <= 0f || Hidden(go.transform)) continue;
            // A child named "caption" is reported under its parent. For example, the caption of
            // Options/Close prints as "text Options/Close: …".
            Transform label = go.name == "caption" && go.transform.parent != null ? go.transform.parent : go.transform;
            string name = label.parent != null ? label.parent.name + "/" + label.name : label.name;
            var button = label.GetComponent<s_Button>();
            lines.Add("text " + name + ": " + t.text.Replace("\n", " / ") + (button != null && !button.enabled ? " (disabled)" : ""));
        }
        foreach (GameObject go in EngineHost.AllObjects)
        {
            var mesh = go.GetComponent<TextMesh>();
            if (mesh != null && go.activeInHierarchy) lines.Add("text " + go.name + ": " + mesh.text);
            var r = go.GetComponent<SpriteRenderer>();
            // Sprites are listed by texture name only, so two objects showing the same texture
            // give two identical lines.
            if (r != null && go.activeInHierarchy && r.sprite != null && r.sprite.texture != null) lines.Add("image " + r.sprite.texture.name);
        }
        if (s_Audio.instance != null)
        {
            var a = s_Audio.instance;
            // An index below 0 means no music slot has been chosen, and the line is left out.
            if (a.music.index >= 0 && a.music.music[a.music.index].isPlaying)
                lines.Add("music " + Name(a.music.music[a.music.index].clip) + (a.mus_lowPass[a.music.index].enabled ? " (low-pass)" : ""));
            if (a.ambience.index >= 0 && a.ambience.ambience[a.ambience.index].isPlaying)
                lines.Add("ambience " + Name(a.ambience.ambience[a.ambience.index].clip));
            float music, sfx;
            // The volume line appears only when the mixer returns both parameters.
            if (a.mixer.GetFloat("musicVolume", out music) && a.mixer.GetFloat("sfxVolume", out sfx))
                lines.Add(string.Format("volume music {0:0.#} dB, sound {1:0.#} dB", music, sfx));
        }
        if (s_Common.isOptionsNow != 0)
            lines.Add(string.Format("options music={0:0.##} sound={1:0.##} fullscreen={2} cursor={3} tutorial={4}",
                s_SaveData.music, s_SaveData.sfx, s_SaveData.fullscreen, s_SaveData.cursor, s_SaveData.tutorial));
        bool gameCursor = s_Cursor.instance != null && s_Cursor.instance.gameObject.activeSelf;
        lines.Add(string.Format("screen {0}x{1} {2}, {3} cursor", UnityEngine.Screen.width, UnityEngine.Screen.height,
            UnityEngine.Screen.fullScreen ? "full screen" : "window", Cursor.visible ? gameCursor ? "system and game" : "system" : gameCursor ? "game" : "no"));
        // With no profiles the player shows as "(none)". The line is absent entirely while
        // s_SaveData.players is empty.
        if (s_SaveData.players.Count > 0)
            lines.Add("player " + (s_SaveData.GetProfilesCount() > 0 ? s_Player.playername : "(none)") + ", profiles " + s_SaveData.GetProfilesCount());
        var cp = s_ChooseProfile.instance;
        if (cp != null && s_Common.isChooseProfileNow != 0)
        {
            if (cp.chosenProfile >= 0) lines.Add("chosen " + cp.names[cp.chosenProfile]);
            // The lighted row is the name text whose world y exactly equals the light's.
            if (cp.lightObj.activeSelf) lines.Add("lighted " + cp.namesText.First(t => t.transform.position.y == cp.lightTr.position.y).text);
        }
        MapScene.Describe(lines);
        LevelScene.Describe(lines);
        Tutorials.Describe(lines);
        EditorMode.Describe(lines);
        if (EngineHost.QuitRequested) lines.Add("quit");
        return lines;
    }

    // The scene changes, or a splash logo or a new award goes away: the lines before are printed.
    public static bool Passing(List<string> last, List<string> now)
        => now[0] != last[0] || last.Except(now).Any(l => l.StartsWith("text NewAward/") || l.StartsWith("image ") && s_SplashScreen.instance != null);

    static bool Hidden(Transform t)
    {
        for (; t != null; t = t.parent)
            if (panels.TryGetValue(t.name, out FieldInfo f) && (int)f.GetValue(null) == 0) return true;
        return false;
    }

    static string Name(Object o) => o != null ? o.name : "(none)";

    // The lines that changed, then the effects started up to the given count (all by default).
    public static void PrintChanges(List<string> before, List<string> after, int heard = int.MaxValue)
    {
        // Except is a set difference, so repeated lines collapse and order changes are not
        // printed.
        foreach (string line in before.Except(after)) System.Console.WriteLine("- " + line);
        foreach (string line in after.Except(before)) System.Console.WriteLine("+ " + line);
        // Run records the effect count before each step. Effects started by the step that
        // triggered Passing therefore stay queued and print with the next changes.
        heard = System.Math.Min(heard, effects.Count);
        foreach (string effect in effects.Take(heard)) System.Console.WriteLine("* effect " + effect);
        effects.RemoveRange(0, heard);
    }

    static readonly List<string> effects = new List<string>();
    public static int EffectsHeard => effects.Count;

    // A sound the game starts that is no music or ambience: printed with the next changes.
    public static void Effect(AudioSource source)
    {
        var a = s_Audio.instance;
        // Because && binds tighter than ||, the clip is recorded when there is no audio object, or
        // when the source is in neither the music array nor the ambience array.
        if (a == null || System.Array.IndexOf(a.music.music, source) < 0 && System.Array.IndexOf(a.ambience.ambience, source) < 0)
            effects.Add(source.clip.name);
    }
}
