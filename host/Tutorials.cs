// The tutorials of the levels and the map: an s_Tutorial with its steps, each an inactive
// s_Tut_Object with its message (clip tut_open -> s_Tut_Message.OpenEvent) and an arrow over each
// platform it names. A level grid gives them as "tutorial NAME" and "step ACTION [X,Y ...] [BUTTON]".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

static class Tutorials
{
    // Builds the level's tutorial under the level object, once its board exists.
    public static void Level(GameObject root, List<string[]> lines)
    {
        if (lines.Count == 0) return;
        Transform level = root.transform.Find("Level");
        var steps = new List<s_Tut_Object>();
        foreach (string[] w in lines.Skip(1))
        {
            var step = Step(root.transform, steps.Count, (TTutorialAction)Enum.Parse(typeof(TTutorialAction), w[1], true));
            foreach (string a in w.Skip(2))
            {
                TButtonKind kind;
                if (Enum.TryParse(a, true, out kind)) { step.buttonKind = kind; continue; }
                string[] xy = a.Split(',');
                var p = F.Point(int.Parse(xy[0]), int.Parse(xy[1]));
                step.platforms = step.platforms.Append(p).ToArray();
                var platform = level.GetChild(p.Y - 1).GetChild(p.X - 1).GetComponent<s_Platform>();
                var arrow = SprObj("arrow", step.transform, platform.transform.position.x, platform.transform.position.y + 0.5f);
                var sArrow = arrow.AddComponent<s_Tut_Arrow>();
                sArrow.tr = arrow.transform;
                sArrow.sPlatforms = new[] { platform };
                sArrow.markColor = new Color(1f, 1f, 0.5f, 1f);
            }
            steps.Add(step);
        }
        Tutorial(root.transform, lines[0][1], steps);
    }

    // The map's tutorial: one step, waiting for a level to be clicked.
    public static void Map(Transform parent)
        => Tutorial(parent, "Map", new List<s_Tut_Object> { Step(parent, 0, TTutorialAction.MapLevelClick) });

    static void Tutorial(Transform parent, string name, List<s_Tut_Object> steps)
    {
        var t = Obj("Tutorial", parent).AddComponent<s_Tutorial>();
        t.tutorialName = (TTutorialName)Enum.Parse(typeof(TTutorialName), name, true);
        t.sTutObjs = steps.ToArray();
        foreach (var s in steps) s.transform.SetParent(t.transform);
    }

    static s_Tut_Object Step(Transform parent, int index, TTutorialAction action)
    {
        var go = Inactive(Obj("Tutorial_" + index, parent, 0f, -7f));
        var step = go.AddComponent<s_Tut_Object>();
        step.action = action;
        step.txt = Text("text", go.transform);
        var message = SprObj("message", go.transform);
        message.AddComponent<s_Tut_Message>();
        step.anim = Animator(message, Clip("tut_idle", 0f), Clip("tut_open", 0.3f, "OpenEvent"));
        return step;
    }

    // The arrows shown, over the platforms they mark.
    public static void Describe(List<string> lines)
    {
        foreach (GameObject go in EngineHost.AllObjects)
        {
            var arrow = go.GetComponent<s_Tut_Arrow>();
            if (arrow != null && go.activeInHierarchy)
                lines.Add("arrow over " + string.Join(" ", arrow.sPlatforms.Select(p => p.pX + "," + p.pY)));
        }
    }
}
