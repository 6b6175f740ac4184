// The level scenes (Location_<n>): the level list, the game, its HUD and windows, and the level
// object, which is built from a short text grid (see README.md); the prefab bank is LevelPrefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using static Build;

public static class LevelScene
{
    // The first global level of each location, and the end of the last.
    static readonly int[] firstLevel = { 0, 12, 28, 44, 64 };

    public const string DefaultGrid = @"# An energy block (A) to bring to the reactor (R), and birds to line up.
mission EnergyBlocks
task Moves 12
eggs 3
colors 1 1 1 1 0 0
dialog 0
B1 B1 .  B2 A
.  .  .  .  .
B2 .  -  .  B1
.  .  .  .  .
B3 B3 .  E4 R
";

    // The grid every level prefab is built from (the host's --level file, or the default).
    public static string Grid = DefaultGrid;

    // A board token: the piece (letters and kind, see LevelPrefabs.Pieces; "." none, "-" no platform,
    // "R" a reactor, "~" a sea nestling), then the platform's marks, each a lower-case letter (or
    // "gc") or an arrow with an optional number.
    static readonly Regex tokenRx = new Regex(@"^(?<o>[A-Z]*|[.~-])(?<k>\d*)(?:(?<m>gc|[a-z<>^])(?<v>\d*))*$");
    const string arrows = "^>v<";   // arrow platform kinds 1-4: the way a piece must move onto it

    public static void Register()
    {
        for (int n = 0; n < 4; n++)
        {
            int location = n;
            EngineHost.RegisterScene("Location_" + n, () => Location(location));
        }
    }

    // Opens a level as the map does: its global index, its index within its location, the scene.
    public static string Open(int level)
    {
        int location = Array.FindLastIndex(firstLevel, f => f <= level);
        if (level < 0 || location > 3) return "levels 0 to 63";
        s_Player.level = level;
        s_LevelsList.loadLevel = level - firstLevel[location];
        s_Loading.ChangeScene("Location_" + location);
        return null;
    }

    // Puts the mouse over board platform X Y (Map coordinates) and, if asked, clicks there.
    public static string Cell(string arg, bool click)
    {
        string[] w = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        s_Level lev = s_Level.instance;
        int x, y;
        if (w.Length != 2 || !int.TryParse(w[0], out x) || !int.TryParse(w[1], out y)) return "cell X Y";
        Transform platform = s_Common.editLevelMode ? EditorMode.Platform(x, y)
            : lev == null || lev.Map == null || x < 1 || y < 1 || x > lev.width - 2 || y > lev.height - 2 ? null : lev.Map[x, y].transform;
        if (platform == null) return "no board platform " + arg;
        EngineHost.MousePosition = platform.position;
        if (click) EngineHost.Press("Fire1");
        return null;
    }

    // True while something on the board still travels or acts: a walking piece, a flying or growing
    // bird, a piece popping in, a cat dropping, walking, jumping or taken away, a rocket, lightning or
    // paint drop, a freed nestling, a lift, the figure's parts flying in and the assembled figure
    // until the result.
    public static bool Moving => EngineHost.AllObjects.Any(o => o.activeInHierarchy && (Has<s_MovingObject>(o) || Has<s_FlyingBird>(o)
        || Has<s_GrowupBird>(o) || Has<s_MovingCat>(o) || Has<s_JumpingCat>(o) || Has<s_MatchCat>(o) || Has<s_Bonus2_rocket>(o)
        || Has<s_Bonus3_lightning>(o) || Has<s_Bonus4_drop>(o) || Has<s_FlyingNestling>(o)
        || o.GetComponent<s_Object>() is s_Object p && p.animStage >= 10 && p.objType != 5   // a cat keeps the stage of the egg it fell on
        || o.GetComponent<s_DropedCat>() is s_DropedCat d && d.stage != 2 || o.GetComponent<s_Lift>() is s_Lift l && l.inMotion
        || o.GetComponent<s_FigureStart_part>() is s_FigureStart_part f && !f.parentObj.fx0.isPlaying
        || Has<s_Figure>(o) && s_Common.isResultMessageNow == 0));

    static bool Has<T>(GameObject o) => o.GetComponent<T>() != null;

    static void Location(int location)
    {
        LevelPrefabs.Bank();
        Camera();
        // The location's background: its shakes for the bombs, fireworks and lightning, and its grain.
        var loc = Obj("Location");
        Animator(loc, Clip("location_idle", 0f), Clip("shake_1", 0.3f, "StartShake@0", "FinishShake"),
            Clip("shake_2", 0.3f, "StartShake@0", "FinishShake"), Clip("shake_3", 0.3f, "StartShake@0", "FinishShake"));
        loc.AddComponent<s_Shake_Location>();
        var grain = Obj("Grain", loc.transform).AddComponent<s_Grain>();
        (grain.material, grain.delay) = (new Material(), 0.1f);
        var list = Obj("LevelsList").AddComponent<s_LevelsList>();
        var game = Obj("Game");
        game.AddComponent<s_Game>();
        game.AddComponent<s_Algorithms>();
        Gui();
        var path = Obj("ShowPath");
        var show = path.AddComponent<s_ShowPath>();
        show.fx = Obj("fx", path.transform).AddComponent<ParticleSystem>();
        show.fxTr = show.fx.transform;
        show.interval = 0.1f;
        show.colors = new Color[12];
        list.pLevels = Enumerable.Repeat(Level(Grid, location), firstLevel[location + 1] - firstLevel[location]).ToArray();
        if (s_Common.editLevelMode) EditorMode.Scene(list.pLevels[0]);
    }

    // The HUD with its buttons, task icons and texts, the task popup, the dialog, the pause menu,
    // the options and the result window, each in its own region.
    static void Gui()
    {
        var go = Obj("Game_GUI");
        var gui = go.AddComponent<s_Game_GUI>();
        gui.anim = Anim(go, false, Clip("game_gui_show", 0.3f));
        gui.levTxt = Text("level", go.transform, 8f, 5f);
        gui.levTxtObj = gui.levTxt.gameObject;
        gui.task0txt = Text("mission", go.transform, 8f, 2f);
        gui.task1txt = Text("task", go.transform, 8f, 1f);
        gui.task_main_icons = Icons("mission_", 7, go.transform, 2f);
        gui.task_figure_icons = Icons("figure_", 6, go.transform, 2f);
        gui.task_gold_icons = Icons("task_", 14, go.transform, 1f);
        gui.pTask_1_2_birds = Sprites(6);
        gui.bottomPanelAnim = Animator(Obj("TaskPanel", go.transform, 8f, 0f), Clip("task_1_idle", 0f), Clip("task_1_uncomplete", 0.5f),
            Clip("task_1_complete", 0.5f));
        gui.optionsObj = MenuScene.Options(go.transform, 0f, 30f);

        var pop = Inactive(Obj("Popup", go.transform, 0f, -10f));
        gui.sPopup = pop.AddComponent<s_Popup>();
        gui.sPopup.anim = Animator(pop, Clip("popup_idle", 0f), Clip("popup_open", 0.3f, "OpenEvent"), Clip("popup_close", 0.3f, "CloseEvent"));
        gui.sPopup.mainTaskObj = Text("mission", pop.transform, 0f, 1f).gameObject;
        gui.sPopup.task1Obj = Text("task", pop.transform, 0f, 0f).gameObject;
        gui.sPopup.sBtnClose = Button("Close", pop.transform, TButtonKind.Close, 0f, -1f);

        var dlg = Inactive(Obj("Dialog", go.transform, 0f, -14f));
        gui.sDialog = dlg.AddComponent<s_Dialog>();
        gui.sDialog.anim = Animator(dlg, Clip("dialog_idle", 0f), Clip("dialog_open", 0.3f, "OpenEvent"), Clip("dialog_close", 0.3f, "CloseEvent"));
        gui.sDialog.txt = Text("text", dlg.transform);
        gui.sDialog.characters = new[] { SprObj("character_0", dlg.transform, -3f), SprObj("character_1", dlg.transform, 3f) };

        // The pause menu stays in place, hidden by its animation; it runs while the game is stopped.
        var igm = Obj("IGM", go.transform, -20f, 0f);
        gui.sIGM = igm.AddComponent<s_IGM>();
        Animator(igm, Clip("igm_idle", 0f), Clip("igm_open", 0.3f, "OpenEvent"), Clip("igm_close", 0.3f, "CloseEvent")).updateMode
            = AnimatorUpdateMode.UnscaledTime;
        gui.sIGM.sButtonContinue = Button("Continue", igm.transform, TButtonKind.Close, 0f, 2f);
        gui.sIGM.sButtonReplay = Button("Replay", igm.transform, TButtonKind.Replay, 0f, 1f);
        gui.sIGM.sButtonOptions = Button("Options", igm.transform, TButtonKind.Options, 0f, 0f);
        gui.sIGM.sButtonMap = Button("Map", igm.transform, TButtonKind.Map, 0f, -1f);
        gui.sIGM.sButtonMenu = Button("Menu", igm.transform, TButtonKind.Menu, 0f, -2f);

        var res = Inactive(Obj("ResultMessage", go.transform, 20f, 0f));
        var r = gui.sResultMsg = res.AddComponent<s_ResultMessage>();
        r.anim = Animator(res, Clip("result_idle", 0f), Clip("result_open", 0.5f, "OpenEvent"));
        r.titleObj = Text("title", res.transform, 0f, 3f).gameObject;
        r.mainTaskObj = Text("mission", res.transform, 0f, 2f).gameObject;
        r.mainStateObj = Text("mission_state", res.transform, 0f, 1.5f).gameObject;
        r.task1Obj = Text("task", res.transform, 0f, 1f).gameObject;
        r.task1StateObj = Text("task_state", res.transform, 0f, 0.5f).gameObject;
        r.medals = new[] { SprObj("medal", res.transform), SprObj("gold_medal", res.transform) };
        r.sBtnMenu = Button("Continue", res.transform, TButtonKind.Menu, -1.5f, -2f);
        r.sBtnReplay = Button("Replay", res.transform, TButtonKind.Replay, 1.5f, -2f);

        Button("Pause", go.transform, TButtonKind.Menu, 8f, 4f, go);
        gui.sBtnTask = Button("Task", go.transform, TButtonKind.Task, 8f, 3f, go);
    }

    static GameObject[] Icons(string name, int count, Transform parent, float y)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = SprObj(name + i, parent, 7f, y);
        return list;
    }

    // The level prefab: LevelObject (s_Level, s_LevelOptions, s_LevelObject with its start clip,
    // s_Input_Game), its "Level" child with one "Line" row per board row, a platform per token,
    // each with its "object" child, and the lifts, boss, snowman and figure start the board has.
    // Header lines (a known lower-case word first) set the level options.
    static GameObject Level(string grid, int location)
    {
        var root = LevelPrefabs.Asset("LevelObject");
        var opt = root.AddComponent<s_LevelOptions>();
        opt.location = location;
        opt.levelMusic = new[] { new TLevelMusic(location, 0) };
        opt.levelCats = new List<TLevelCat>();
        opt.pWallPrefabs = LevelPrefabs.Walls;
        var rows = new List<string[]>();
        var tutorial = new List<string[]>();
        foreach (string raw in grid.Split('\n'))
        {
            string[] w = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "tutorial" || w[0] == "step") tutorial.Add(w);
            else if (!Header(opt, w)) rows.Add(w);
        }
        var lev = root.AddComponent<s_Level>();
        lev.sLevOpt = opt;
        lev.levObj = Obj("Level", root.transform);
        (lev.pGroundSprites, lev.pGroundForBox) = (Sprites(3), Sprite());   // the grounds the editor gives a box's platform and takes back
        int width = rows.Max(r => r.Length), parts = 0;
        var lifts = new Dictionary<int, s_Platform[]>();
        var boss = new List<s_Platform>();
        var snow = new List<s_Platform>();
        for (int y = 0; y < rows.Count; y++)
        {
            var line = Obj("Line", lev.levObj.transform, 0f, (rows.Count - 1) / 2f - y);
            line.tag = "Line";
            for (int x = 0; x < width; x++)
            {
                string token = x < rows[y].Length ? rows[y][x] : "-";
                Match t = tokenRx.Match(token);
                if (!t.Success) throw new FormatException("level grid: unknown token '" + token + "'");
                s_Platform p = Platform(line.transform, x - (width - 1) / 2f, t.Groups["o"].Value, t.Groups["k"].Value);
                if (p.sObj.objType >= 20) parts = Math.Max(parts, p.sObj.kind + 1);
                for (int i = 0; i < t.Groups["m"].Captures.Count; i++)
                {
                    string m = t.Groups["m"].Captures[i].Value, v = t.Groups["v"].Captures[i].Value;
                    int n = v.Length > 0 ? int.Parse(v) : 0;
                    if (arrows.Contains(m)) (p.arrow, p.kind) = (true, arrows.IndexOf(m) + 1);
                    else if (m == "g" || m == "gc") Gate(p, m == "g", n);
                    else if (m == "l" || m == "m") (lifts.TryGetValue(n, out var ends) ? ends : lifts[n] = new s_Platform[2])[m == "l" ? 0 : 1] = p;
                    else if (m == "b") boss.Add(p);
                    else if (m == "n") snow.Add(p);
                    else if (m == "w") p.wallProhibition = true;
                    else if (m == "s" && n >= 1 && n <= 5) opt.levelCats.Add(new TLevelCat { kind = n, count = 1, random = 100,
                        cond_name = TCatCondition.Start_level, dropPosition = new TDropPosition { dropAtPos = true, x = x + 1, y = y + 1 } });
                    else throw new FormatException("level grid: unknown mark '" + m + v + "' in '" + token + "'");
                }
            }
        }
        foreach (var pair in lifts) Lift(root.transform, pair.Key, pair.Value);
        foreach (var p in boss) p.boss = true;
        foreach (var p in snow) p.snowPlace = true;
        if (boss.Count > 0)
        {
            var go = SprObj("Boss", root.transform, boss.Average(p => p.tr.position.x), boss.Average(p => p.tr.position.y));
            var b = go.AddComponent<s_Boss>();
            b.health = Math.Max(opt.missionKind, 1);
            b.anim = Animator(go, Loop("cat_boss_idle"), Clip("cat_boss_match_0", 0.5f, "MiddleEvent@0.25", "FinishEvent"),
                Clip("cat_boss_sleep_0", 0.5f, "FinishAsleepEvent"));
        }
        if (snow.Count > 0)
        {
            // Each snowball brought builds the snowman up; the last of mission-kind upgrades completes it.
            var go = SprObj("Snowman", root.transform, snow.Average(p => p.tr.position.x), snow.Average(p => p.tr.position.y));
            int n = Math.Max(opt.missionKind, 1);
            go.AddComponent<s_Snowman>().anim = Anim(go, false, Enumerable.Range(1, n).Select(i => Clip("snowman_upgrade_" + i, 0.5f,
                i == n ? new[] { "StartCompleteAnimation" } : new string[0])).Concat(new[] { Clip("snowman_final", 0.5f, "CompleteEvent"),
                Loop("snowman_final_loop") }).ToArray());
        }
        if (opt.mission == TMission.Figure && parts > 0)
        {
            // The figure's parts fly from above the board to their platforms as the level starts.
            var go = Obj("FigureStart", root.transform, 0f, rows.Count / 2f + 1f);
            var fs = go.AddComponent<s_FigureStart>();
            fs.anim = Anim(go, false, Clip("figure_start", 0.5f, "StartFlyingParts"));
            fs.fx0 = Obj("fx", go.transform).AddComponent<ParticleSystem>();
            fs.parts = new s_FigureStart_part[parts];
            for (int i = 0; i < parts; i++)
            {
                var part = SprObj("part_" + i, go.transform, i - (parts - 1) / 2f);
                fs.parts[i] = part.AddComponent<s_FigureStart_part>();
                (fs.parts[i].tr, fs.parts[i].parentObj, fs.parts[i].flyOffset) = (part.transform, fs, new Vector3(0f, 1f, 0f));
            }
        }
        Tutorials.Level(root, tutorial);
        var lo = root.AddComponent<s_LevelObject>();
        lo.startAnimClip = Clip("level_start", 1f, "FinishStartAnimationEvent");
        lo.anim = Anim(root, false, lo.startAnimClip);
        root.AddComponent<s_Input_Game>();
        return root;
    }

    // Sets the level option a header line names; false for a board row.
    static bool Header(s_LevelOptions opt, string[] w)
    {
        int[] n = w.Skip(1).Select(s => int.TryParse(s, out int v) ? v : 0).Concat(new int[3]).ToArray();
        switch (w[0])
        {
            case "mission": opt.mission = (TMission)Enum.Parse(typeof(TMission), w[1], true); opt.missionKind = n[1]; break;
            case "task": opt.task = new TTask((TTaskName)Enum.Parse(typeof(TTaskName), w[1], true), n[1], n[2]); break;
            case "eggs": opt.birdsGenerationCount = n[0]; break;
            case "colors": opt.birdsGenerationColor = n.Take(6).ToArray(); break;
            case "dialog": opt.dialogIndex = n[0]; break;
            case "location": opt.location = n[0]; break;
            case "music": opt.levelMusic = new[] { new TLevelMusic(n[0], 0) }; break;
            case "bounded": opt.boundedBird = new TRandomObject(n[0], n[1], n[2]); break;
            case "crows": opt.crows = new TRandomObject(n[0], n[1], n[2]); break;
            case "walls_1": opt.walls_1 = new TRandomObject(n[0], n[1], n[2]); break;
            case "walls_2": opt.walls_2 = new TRandomObject(n[0], n[1], n[2]); break;
            case "cat": opt.levelCats.Add(Cat(w)); break;
            case "no":
                foreach (string f in w.Skip(1))
                    (typeof(s_LevelOptions).GetField(f) ?? throw new FormatException("level grid: no option " + f)).SetValue(opt, false);
                break;
            default: return false;
        }
        return true;
    }

    // A cat line: its kind, then a condition and an event (each a name and a number), count N,
    // random P, add N (the condition's additional value), at X Y, shadow and infinite, in any order.
    static TLevelCat Cat(string[] w)
    {
        var c = new TLevelCat { kind = int.Parse(w[1]), count = 1, random = 100 };
        for (int i = 2; i < w.Length; i++)
        {
            string k = w[i];
            int Next() => int.Parse(w[++i]);
            if (char.IsUpper(k[0]) && Enum.TryParse(k, out TCatCondition cond)) (c.cond_name, c.cond_value) = (cond, Next());
            else if (char.IsUpper(k[0]) && Enum.TryParse(k, out TCatEvent ev)) (c.event_name, c.event_value) = (ev, Next());
            else if (k == "count") c.count = Next();
            else if (k == "random") c.random = Next();
            else if (k == "add") c.cond_additional_value = Next();
            else if (k == "at") c.dropPosition = new TDropPosition { dropAtPos = true, x = Next(), y = Next() };
            else if (k == "shadow") c.shadow = true;
            else if (k == "infinite") c.infinite = true;
            else throw new FormatException("level grid: unknown word '" + k + "' in a cat line");
        }
        return c;
    }

    // A platform with its "object" child, their references set as the level editor leaves them.
    static s_Platform Platform(Transform line, float x, string o, string kind)
    {
        var go = Obj("Platform", line, x);
        go.tag = "Platform";
        var p = go.AddComponent<s_Platform>();
        p.tr = go.transform;
        p.sprRend = Spr(go);
        p.sprRend.enabled = o != "-";
        Box2D(go, 1f, 1f);
        Anim(go, false, Clip("move_object_fx_1", 0.3f));
        p.pLight = p.pReactorClosedLightedObj = LevelPrefabs.Light;
        p.pMoveFx = LevelPrefabs.MoveFx;
        p.pReactorClosedSprite = Sprite();
        p.kind = o == "R" ? 21 : o == "~" ? 31 : 0;
        if (o == "~") (p.seaNestling, p.pSeaNestling, p.pLight) = (true, SprObj("sea_nestling", go.transform), LevelPrefabs.SeaLight);
        var obj = Obj("object", go.transform);
        obj.tag = "Object";
        bool none = o.Length == 0 || o == "." || o == "-" || o == "R" || o == "~";
        if (none && kind.Length > 0) throw new FormatException("level grid: unknown piece '" + o + kind + "'");
        p.sObj = none ? LevelPrefabs.Piece(obj, 0, 0, 0, false, false) : LevelPrefabs.Board(obj, o, kind);
        p.objObj = obj;
        obj.SetActive(!none);
        return p;
    }

    // A gate on the platform, open or closed, that turns after max turns.
    static void Gate(s_Platform p, bool opened, int max)
    {
        var go = SprObj("gate", p.tr);
        var g = p.sGate = go.AddComponent<s_Gate>();
        (g.opened, g.max, g.progress, g.numSprites) = (opened, max, max, Sprites(Math.Max(max, 1)));
        g.anim = Animator(go, Clip("gate_opened", 0f), Clip("gate_closed", 0f), Clip("gate_open", 0.4f, "ChangeNumberEvent@0.2", "OpenedEvent"),
            Clip("gate_close", 0.4f, "ChangeNumberEvent@0.2", "ClosedEvent"));
        g.numSprRend = SprObj("number", go.transform).GetComponent<SpriteRenderer>();
        g.lightSprRend = SprObj("light", go.transform).GetComponent<SpriteRenderer>();
        g.lightSprRend.enabled = false;
    }

    // Lift N between its ends: it stands at the first (l), the second (m) is hidden until it comes.
    static void Lift(Transform root, int n, s_Platform[] ends)
    {
        if (ends[0] == null || ends[1] == null) throw new FormatException("level grid: lift " + n + " needs its l and m ends");
        var go = SprObj("Lift" + n, root);
        go.tag = "Lift";
        var l = go.AddComponent<s_Lift>();
        (l.bottomPlatformLink, l.topPlatformLink) = (ends[0], ends[1]);
        l.plObj = Inactive(SprObj("platform", go.transform));
        l.objObj = Obj("object", l.plObj.transform);
        LevelPrefabs.Piece(l.objObj, 0, 0, 0, false, false);
        ends[0].lift = ends[1].lift = true;
        ends[1].sprRend.enabled = false;
    }

    static string Token(s_Level lev, int x, int y)
    {
        s_Platform p = lev.Map[x, y];
        var marks = new StringBuilder(p.arrow ? arrows.Substring(p.kind - 1, 1) : "");
        if (p.sGate != null) marks.Append(p.sGate.opened ? "g" : "gc").Append(p.sGate.progress);
        s_Lift lift = s_Game.instance.lifts.FirstOrDefault(l => l != null && (l.bottomPlatformLink == p || l.topPlatformLink == p));
        if (lift != null) marks.Append(p.sprRend.enabled ? "l" : "m").Append(lift.name.Substring(4));
        if (p.boss) marks.Append('b');
        if (p.snowPlace) marks.Append('n');
        if (p.wallProhibition) marks.Append('w');
        if (p.newcat != null) marks.Append('s').Append(p.newcat.GetComponent<s_DropedCat>().info.kind);
        if (lift != null && !p.sprRend.enabled) return marks.ToString();
        if (!lev.PlatformCreatedAndEnabled(x, y)) return "-";
        string t = (lev.ObjectCreatedAndActive(x, y) ? LevelPrefabs.Name(p.sObj) : p.kind == 21 ? "R" : p.pSeaNestling != null ? "~"
            : marks.Length > 0 ? "" : ".") + marks;
        return s_Game.instance.checked_x == x && s_Game.instance.checked_y == y ? t + "*" : t;
    }

    // The board in the grid's own tokens (the selected piece marked *), the path shown, the
    // player's figures for the level and the medal of the result window; nothing while the level
    // is hidden.
    public static void Describe(List<string> lines)
    {
        s_Level lev = s_Level.instance;
        s_Game game = s_Game.instance;
        if (lev == null || lev.Map == null || game == null || !lev.gameObject.activeInHierarchy) return;
        for (int y = 1; y < lev.height - 1; y++)
        {
            var row = new StringBuilder("row " + y + ":");
            for (int x = 1; x < lev.width - 1; x++) row.Append(' ').Append(Token(lev, x, y).PadRight(3));
            lines.Add(row.ToString().TrimEnd());
        }
        lines.Add(string.Format("score {0}, moves {1}, quest {2} of {3}, gold task {4}", s_Player.levelScore, s_Player.moves,
            s_Player.quest_objects_left, s_Player.quest_objects_max, new[] { "open", "failed", "done" }[s_Player.task1state]));
        if (game.checked_x != -1) lines.Add("selected " + game.checked_x + "," + game.checked_y);
        if (game.checked_x != -1 && game.overPlatform_x != -1)
            lines.Add("path" + string.Concat(s_Algorithms.instance.FindPath(F.Point(game.checked_x, game.checked_y),
                F.Point(game.overPlatform_x, game.overPlatform_y)).Path.Select(p => " " + p.X + "," + p.Y)));
        s_ResultMessage res = s_Game_GUI.instance != null ? s_Game_GUI.instance.sResultMsg : null;
        if (res != null && res.gameObject.activeSelf)
            lines.Add("result medal " + (Array.FindIndex(res.medals, m => m.activeSelf) + 1));
    }
}
