// The map scene: the level markers of the four locations, the map buttons, the options and the
// awards window.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

static class MapScene
{
    // The first level of each location; the last location ends at s_Player.levelsCount.
    static readonly int[] locationStarts = { 0, 12, 28, 44 };
    const float SlotsY = 2.5f;
    static s_Map_Levels levels;
    static s_Awards awards;

    public static void Register() => EngineHost.RegisterScene("Map", Build);

    static void Build()
    {
        Camera("map_start_level_0", "map_goto_menu");
        Obj("Map").AddComponent<s_Map>();
        var fade = Obj("Map_Fade");
        fade.AddComponent<s_Map_Fade>().anim = Anim(fade, false, Clip("map_fade_in", 0.5f, "FinishFadeIn"),
            Clip("loading_fade_out", 0.5f, "FinishFadeOut"));
        // The map's backdrop: any point on it picks the nearest marker (behind the other controls).
        Box(Obj("Background", null, 0f, 0f, 1f), 18f, 10f);
        levels = Markers();

        var gui = Obj("Map_GUI");
        var mapGui = gui.AddComponent<s_Map_GUI>();
        mapGui.titleTxtObj = Text("title", gui.transform, 0f, 5f).gameObject;
        Button("Menu", gui.transform, TButtonKind.Menu, -11f, 3f, gui);
        Button("Options", gui.transform, TButtonKind.Options, -11f, 2f, gui);
        Button("Awards", gui.transform, TButtonKind.Awards, -11f, 1f, gui);
        mapGui.optionsObj = MenuScene.Options(gui.transform, 14f, 0f);
        mapGui.sAwards = awards = Awards(gui.transform);
        Tutorials.Map(gui.transform);
    }

    // "Levels" holds one child per location and under it that location's markers, in level order,
    // eight to a row; markers are named after the number they show (Level_1..Level_64).
    static s_Map_Levels Markers()
    {
        var go = Obj("Levels");
        var map = go.AddComponent<s_Map_Levels>();
        go.AddComponent<s_Input_Map>();
        map.playerObj = SprObj("Player", null);
        Sprite[] medals = Sprites(3);
        for (int loc = 0; loc < locationStarts.Length; loc++)
        {
            var location = Obj("Location_" + loc, go.transform);
            int end = loc + 1 < locationStarts.Length ? locationStarts[loc + 1] : s_Player.levelsCount;
            for (int lev = locationStarts[loc]; lev < end; lev++)
            {
                var m = Obj("Level_" + (lev + 1), location.transform, -7f + 2f * (lev % 8), 4f - 1.1f * (lev / 8));
                var b = m.AddComponent<s_Map_Lev_button>();
                b.location = loc;
                b.level = lev;
                b.locationLevel = lev - locationStarts[loc];
                b.objObj = SprObj("medal", m.transform);
                b.playerObj = map.playerObj;
                b.pMedals = medals;
                b.lightObj = Inactive(SprObj("light", m.transform));
                b.lightSprRend = b.lightObj.GetComponent<SpriteRenderer>();
                b.levPanObj = Inactive(SprObj("panel", m.transform, 0f, 0.6f));
                b.levPanSprRend = b.levPanObj.GetComponent<SpriteRenderer>();
                var panel = b.levPanObj.AddComponent<s_Map_LevPanel>();
                panel.sprRend = b.levPanSprRend;
                panel.tr = b.levPanObj.transform;
                b.txt = Text("number", b.levPanObj.transform);
            }
        }
        return map;
    }

    // The awards window: ten rows under "Slots", 1.2 apart, of which the window shows five; the
    // bar scrolls the rest into view.
    static s_Awards Awards(Transform parent)
    {
        var go = Inactive(Obj("Awards", parent, 0f, 14f));
        var a = go.AddComponent<s_Awards>();
        a.anim = Anim(go, false, Clip("awards_open", 0.3f, "OpenEvent"), Clip("awards_close", 0.3f, "CloseEvent"));
        a.titleObj = Text("title", go.transform, 0f, 3.5f).gameObject;
        Button("Close", go.transform, TButtonKind.Close, 4.5f, 3.5f, go);
        a.slotsTR = Obj("Slots", go.transform, 0f, SlotsY).transform;
        var vtb = MenuScene.ScrollBar(go.transform, 4.5f, 6f);
        vtb.sAwards = a;
        vtb.scrollHeight = 6f;
        a.sVertTb = vtb;
        var barSprite = UnityEngine.Sprite.Create(new Texture2D(256, 64, TextureFormat.ARGB32, false) { name = "award_bar" },
            new Rect(0f, 0f, 256f, 64f), new Vector2(0f, 0.5f), 100f);
        var white = new[] { Color.white, Color.white, Color.white, Color.white };
        for (int i = 0; i < 10; i++)
        {
            var row = Obj("Award_" + i, a.slotsTR, 0f, -1.2f * i);
            var s = row.AddComponent<s_Award_Slot>();
            s.awardIndex = i;
            s.awardSprRend = Spr(Obj("icon", row.transform, -3.5f));
            s.pAwardSprites = Sprites(4);
            s.progressSprRend = Spr(Obj("progress", row.transform, -1.275f, -0.3f));
            s.medalsTr = new[] { SprObj("medal_0", row.transform).transform, SprObj("medal_1", row.transform).transform };
            s.pProgressSprite = barSprite;
            s.titleText = Text("title", row.transform, -1f, 0.3f);
            s.textText = Text("text", row.transform, -1f, 0f);
            s.valueText = Text("value", row.transform, 2.5f, 0.3f);
            s.titleColors = white;
            s.textColors = white;
        }
        return a;
    }

    // One line of what the map shows (nothing while the markers are hidden): the medal of each
    // level up to the last shown ("." for a hidden marker) and the marker the player stands on;
    // while the awards window is open, the medal of each award row and how far they are scrolled.
    public static void Describe(List<string> lines)
    {
        if (levels == null || !levels.gameObject.activeInHierarchy) return;
        var markers = levels.sLevObjs;
        int last = markers.FindLastIndex(b => b.gameObject.activeSelf);
        if (last < 0) return;
        string medals = string.Concat(markers.Take(last + 1).Select(b => b.gameObject.activeSelf
            ? Array.IndexOf(b.pMedals, b.objObj.GetComponent<SpriteRenderer>().sprite).ToString() : "."));
        var at = levels.playerObj.activeSelf ? levels.playerObj.transform.parent : null;
        lines.Add("map medals " + medals + (at != null ? ", player at " + at.name : ""));
        if (awards != null && awards.gameObject.activeSelf)
            lines.Add("awards medals " + string.Concat(awards.slotsTR.GetComponentsInChildren<s_Award_Slot>()
                .Select(s => Array.IndexOf(s.pAwardSprites, s.awardSprRend.sprite))) + ", scrolled " + (awards.slotsTR.localPosition.y - SlotsY));
    }
}
