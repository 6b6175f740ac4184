// The level scenes (Location_<n>): the level list, the game, its HUD and windows, the prefab bank
// and the level object, which is built from a short text grid (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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

    // Board tokens: letters name the object, digits give its kind; "." an empty platform, "-" no
    // platform, "R" an empty reactor platform.
    static readonly (string letters, int objType, bool small)[] tokens = { ("B", 1, false), ("E", 1, true), ("A", 10, false) };

    static GameObject light, moveFx;
    static readonly List<GameObject> made = new List<GameObject>();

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
        if (lev == null || lev.Map == null || x < 1 || y < 1 || x > lev.width - 2 || y > lev.height - 2) return "no board platform " + arg;
        EngineHost.MousePosition = lev.Map[x, y].transform.position;
        if (click) EngineHost.Press("Fire1");
        return null;
    }

    // True while something on the board still travels: a walking piece, a flying or growing bird,
    // a cat, an object popping in.
    public static bool Moving => EngineHost.AllObjects.Any(o => o.activeInHierarchy && (o.GetComponent<s_MovingObject>() != null
        || o.GetComponent<s_FlyingBird>() != null || o.GetComponent<s_GrowupBird>() != null || o.GetComponent<s_DropedCat>() != null
        || o.GetComponent<s_MovingCat>() != null || o.GetComponent<s_JumpingCat>() != null || o.GetComponent<s_Object>()?.animStage >= 10));

    static void Location(int location)
    {
        foreach (var go in made) UnityEngine.Object.Destroy(go);   // the last scene's prefabs
        made.Clear();
        Camera();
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
        Prefabs();
        list.pLevels = Enumerable.Repeat(Level(Grid, location), firstLevel[location + 1] - firstLevel[location]).ToArray();
    }

    static GameObject Asset(string name)
    {
        var go = Prefab(name);
        made.Add(go);
        return go;
    }

    // A board piece as the prefab bank and the board hold it.
    static s_Object Piece(GameObject go, int objType, int kind, int index, bool small = false, bool bounded = false)
    {
        Spr(go);
        Animator(go, Loop("idle"));
        var o = go.AddComponent<s_Object>();
        o.objType = objType;
        o.kind = kind;
        o.index = index;
        o.small = small;
        o.bounded = bounded;
        return o;
    }

    static GameObject Animated(string name, params AnimationClip[] clips)
    {
        var go = Asset(name);
        Spr(go);
        Animator(go, clips);
        return go;
    }

    // s_Prefabs: idle pieces at the indices the scripts use (0-5 birds of colours 1-6, 6-11 bound
    // birds, 12-16 bonuses, 21 crow, 33 energy block, 40 life buoy, 42 extinguisher, 60 shovel,
    // 61 food, 62 snowball; the others blank), the birds' animations (6 the crow) and the energy
    // block's.
    static void Prefabs()
    {
        var p = Obj("Prefabs").AddComponent<s_Prefabs>();
        p.pObjectsIdleAnimators = new s_Object[63];
        var types = new Dictionary<int, int> { { 21, 6 }, { 33, 10 }, { 40, 11 }, { 42, 13 }, { 60, 15 }, { 61, 16 }, { 62, 18 } };
        for (int i = 0; i < 63; i++)
            p.pObjectsIdleAnimators[i] = i < 12 ? Piece(Asset("bird_" + i), 1, i % 6 + 1, i, false, i >= 6)
                : i <= 16 ? Piece(Asset("bonus_" + i), 4, i - 11, i) : Piece(Asset("idle_" + i), types.GetValueOrDefault(i), 0, i);
        var chosen = Animated("chosen", Loop("chosen"));
        var fly = Animated("fly", Loop("fly"));
        fly.AddComponent<s_FlyingBird>();
        var grow = Animated("growup", Clip("growup", 0.6f, "GrowUpEvent@0.4", "Kill"));
        grow.AddComponent<s_GrowupBird>();
        var move = Animated("move", Loop("move"));
        move.AddComponent<s_MovingObject>();
        p.pBirds_Animators = new TBirdAnimators[7];
        for (int k = 0; k < 7; k++)
            p.pBirds_Animators[k] = new TBirdAnimators { chosen = chosen, fly = fly, growup = grow, move = new[] { move, move, move, move },
                matchCat = new GameObject[0], egg = Piece(Asset("egg_" + k), k < 6 ? 1 : 6, k < 6 ? k + 1 : 0, k < 6 ? k : 21, true).gameObject };
        var match = Animated("energy_match", Clip("eb_idle", 0f), Clip("eb_0_match", 0.5f, "MiddleAnimEvent"),
            Clip("reactor_match_0", 0.5f, "FinishAnimEvent"));
        var eb = match.AddComponent<s_EnergyBlock>();
        eb.anim = match.GetComponent<Animator>();
        eb.sprRend = match.GetComponent<SpriteRenderer>();
        eb.plObj = SprObj("platform", match.transform);
        p.pEnergyBlock_Animator = new TEnergyBlockAnimator { chosen = chosen, move = move, match = match };
        light = Asset("light");
        Spr(light);
        moveFx = Asset("moveFx");
        Spr(moveFx);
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
    // each with its "object" child. Header lines (lower case) set the level options.
    static GameObject Level(string grid, int location)
    {
        var root = Asset("LevelObject");
        var opt = root.AddComponent<s_LevelOptions>();
        opt.location = location;
        opt.levelMusic = new[] { new TLevelMusic(location, 0) };
        opt.levelCats = new List<TLevelCat>();
        var rows = new List<string[]>();
        var tutorial = new List<string[]>();
        foreach (string raw in grid.Split('\n'))
        {
            string[] w = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (!char.IsLower(w[0][0])) { rows.Add(w); continue; }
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
                case "tutorial": case "step": tutorial.Add(w); break;
                default: throw new FormatException("level grid: unknown line '" + raw.Trim() + "'");
            }
        }
        var lev = root.AddComponent<s_Level>();
        lev.sLevOpt = opt;
        lev.levObj = Obj("Level", root.transform);
        int width = rows.Max(r => r.Length);
        for (int y = 0; y < rows.Count; y++)
        {
            var line = Obj("Line", lev.levObj.transform, 0f, (rows.Count - 1) / 2f - y);
            line.tag = "Line";
            for (int x = 0; x < width; x++) Platform(line.transform, x - (width - 1) / 2f, x < rows[y].Length ? rows[y][x] : "-");
        }
        Tutorials.Level(root, tutorial);
        var lo = root.AddComponent<s_LevelObject>();
        lo.startAnimClip = Clip("level_start", 1f, "FinishStartAnimationEvent");
        lo.anim = Anim(root, false, lo.startAnimClip);
        root.AddComponent<s_Input_Game>();
        return root;
    }

    // A platform with its "object" child, their references set as the level editor leaves them.
    static void Platform(Transform line, float x, string token)
    {
        var go = Obj("Platform", line, x);
        go.tag = "Platform";
        var p = go.AddComponent<s_Platform>();
        p.tr = go.transform;
        p.sprRend = Spr(go);
        p.sprRend.enabled = token != "-";
        Box2D(go, 1f, 1f);
        Anim(go, false, Clip("move_object_fx_1", 0.3f));
        p.pLight = light;
        p.pMoveFx = moveFx;
        p.pReactorClosedSprite = Sprite();
        p.pReactorClosedLightedObj = light;
        if (token == "R") p.kind = 21;
        var obj = Obj("object", go.transform);
        obj.tag = "Object";
        string letters = new string(token.TakeWhile(char.IsLetter).ToArray());
        int kind;
        int.TryParse(token.Substring(letters.Length), out kind);
        int t = Array.FindIndex(tokens, e => e.letters == letters);
        if (t < 0 && token != "-" && token != "." && token != "R") throw new FormatException("level grid: unknown token '" + token + "'");
        int objType = t < 0 ? 0 : tokens[t].objType;
        p.sObj = Piece(obj, objType, kind, objType == 10 ? 33 : Math.Max(kind - 1, 0), t >= 0 && tokens[t].small);
        p.sObj.tr = obj.transform;
        p.sObj.sprRend = obj.GetComponent<SpriteRenderer>();
        p.objObj = obj;
        obj.SetActive(t >= 0);
    }

    static string Token(s_Level lev, int x, int y)
    {
        if (!lev.PlatformCreatedAndEnabled(x, y)) return "-";
        s_Object o = lev.Map[x, y].sObj;
        string t = !lev.ObjectCreatedAndActive(x, y) ? (lev.Map[x, y].kind == 21 ? "R" : ".")
            : o.objType == 1 ? (o.small ? "E" : "B") + o.kind : o.objType == 10 ? "A" : "?" + o.objType;
        return s_Game.instance.checked_x == x && s_Game.instance.checked_y == y ? t + "*" : t;
    }

    // The board in the grid's own tokens (the selected piece marked *), the path shown, the
    // player's figures for the level and the medal of the result window.
    public static void Describe(List<string> lines)
    {
        s_Level lev = s_Level.instance;
        s_Game game = s_Game.instance;
        if (lev == null || lev.Map == null || game == null) return;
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
