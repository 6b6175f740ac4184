// Level editor mode (--edit [INDEX]): the level object stands in the level scene as the editor keeps
// it, beside s_Editor and s_EditorPrefabs. s_Input_Game then places or removes the object of
// s_Editor.objIndex with Fire1 and shows or hides a platform with Fire2.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static Build;

static class EditorMode
{
    public static void Scene(GameObject level)
    {
        Object.Instantiate(level).name = "LevelObject";
        var editor = Obj("Editor").AddComponent<s_Editor>();
        editor.pLight = LevelPrefabs.Light;
        editor.pCraterLight = LevelPrefabs.Light;
        var prefabs = Obj("EditorPrefabs").AddComponent<s_EditorPrefabs>();
        prefabs.pRandomBird = LevelPrefabs.Piece(LevelPrefabs.Asset("random_bird"), 1, 99, 99, false, false).gameObject;
        prefabs.pRandomBird_bounded = LevelPrefabs.Piece(LevelPrefabs.Asset("random_bird_bounded"), 1, 98, 98, false, true).gameObject;
    }

    // Platform X,Y of the level being edited (the map is not built in this mode).
    public static Transform Platform(int x, int y)
    {
        Transform level = GameObject.Find("LevelObject/Level").transform;
        return y >= 1 && y <= level.childCount && x >= 1 && x <= level.GetChild(y - 1).childCount ? level.GetChild(y - 1).GetChild(x - 1) : null;
    }

    // The board being edited in the grid's tokens: "-" a hidden platform, "." an empty one.
    public static void Describe(List<string> lines)
    {
        if (!s_Common.editLevelMode || GameObject.Find("LevelObject/Level") == null) return;
        Transform level = GameObject.Find("LevelObject/Level").transform;
        for (int y = 0; y < level.childCount; y++)
        {
            var row = new StringBuilder("row " + (y + 1) + ":");
            foreach (Transform t in level.GetChild(y))
            {
                var p = t.GetComponent<s_Platform>();
                string token = !p.sprRend.enabled ? "-" : p.objObj.activeSelf ? LevelPrefabs.Name(p.sObj)
                    : p.kind == 21 ? "R" : p.pSeaNestling != null ? "~" : ".";
                row.Append(' ').Append(token.PadRight(3));
            }
            lines.Add(row.ToString().TrimEnd());
        }
    }
}
