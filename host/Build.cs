// The host's scene-building helpers: placeholder art (blank sprites, clips, sounds) and the objects
// the scripts expect, made the way the game's scenes and prefabs would hold them.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using TMPro;

static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A root object that is a prefab asset: outside the scene until Instantiate clones it.
    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        EngineHost.MakePrefab(go);
        return go;
    }

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static Sprite Sprite(float w = 100f, float h = 100f)
        => UnityEngine.Sprite.Create(null, new Rect(0f, 0f, w, h), new Vector2(0.5f, 0.5f), 100f);

    public static Sprite[] Sprites(int count)
    {
        var list = new Sprite[count];
        for (int i = 0; i < count; i++) list[i] = Sprite();
        return list;
    }

    public static SpriteRenderer Spr(GameObject go)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = Sprite();
        return r;
    }

    public static GameObject SprObj(string name, Transform parent, float x = 0f, float y = 0f)
    {
        var go = Obj(name, parent, x, y);
        Spr(go);
        return go;
    }

    // A blank clip; each event is "Method" (at the end of the clip) or "Method@time".
    public static AnimationClip Clip(string name, float length, params string[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        foreach (string e in events)
        {
            int at = e.IndexOf('@');
            float time = at < 0 ? length : float.Parse(e.Substring(at + 1), CultureInfo.InvariantCulture);
            clip.AddEvent(new AnimationEvent { functionName = at < 0 ? e : e.Substring(0, at), time = time });
        }
        return clip;
    }

    public static AnimationClip Loop(string name)
    {
        var clip = Clip(name, 1f);
        clip.loop = true;
        return clip;
    }

    // A legacy Animation holding the clips; the first one plays when it is enabled if autoPlay.
    public static Animation Anim(GameObject go, bool autoPlay, params AnimationClip[] clips)
    {
        var a = go.AddComponent<Animation>();
        foreach (var c in clips) a.AddClip(c, c.name);
        a.playAutomatically = autoPlay;
        if (autoPlay && clips.Length > 0) a.clip = clips[0];
        return a;
    }

    // An Animator whose controller has these states; the first is the default state.
    public static Animator Animator(GameObject go, params AnimationClip[] states)
    {
        var a = go.AddComponent<Animator>();
        var ctrl = new RuntimeAnimatorController();
        foreach (var c in states) ctrl.AddState(c.name, c);
        a.runtimeAnimatorController = ctrl;
        return a;
    }

    public static TextMeshPro Text(string name, Transform parent, float x = 0f, float y = 0f, string text = "")
    {
        var t = Obj(name, parent, x, y).AddComponent<TextMeshPro>();
        t.text = text;
        return t;
    }

    public static BoxCollider Box(GameObject go, float w, float h, string tag = null)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(w, h, 1f);
        if (tag != null) go.tag = tag;
        return b;
    }

    public static BoxCollider2D Box2D(GameObject go, float w, float h)
    {
        var b = go.AddComponent<BoxCollider2D>();
        b.size = new Vector2(w, h);
        return b;
    }

    static readonly int[] templateWidths = { 68, 80, 110, 140, 170, 200, 230, 260, 290, 320, 350, 380 };

    // A button as the scenes hold one: sprite templates, a "caption" text with its container, a
    // light overlay, a click animation and colliders for both raycasts, tagged "Button". The owner
    // is given for buttons whose panel never assigns them a caption.
    public static s_Button Button(string name, Transform parent, TButtonKind kind, float x, float y, GameObject owner = null)
    {
        var go = Obj(name, parent, x, y);
        go.tag = "Button";
        Spr(go);
        Animator(go, Clip("button_idle", 0f), Clip("button_click", 0.2f));
        Box(go, 1.5f, 0.6f);
        Box2D(go, 1.5f, 0.6f);
        var caption = Text("caption", go.transform);
        caption.gameObject.AddComponent<TextContainer>();
        var light = SprObj("light", go.transform);
        var b = go.AddComponent<s_Button>();
        b.kind = kind;
        b.tr = go.transform;
        b.textObject = caption;
        b.lightObj = light;
        b.owner = owner;
        b.gsTxtColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        b.lightTxtColor = new Color(1f, 1f, 0.5f, 1f);
        b.pTemplates_default = new Sprite[templateWidths.Length];
        b.pTemplates_default_shadow = new Sprite[templateWidths.Length];
        b.pTemplates_grayscale = new Sprite[templateWidths.Length];
        b.pTemplates_grayscale_shadow = new Sprite[templateWidths.Length];
        for (int i = 0; i < templateWidths.Length; i++)
        {
            b.pTemplates_default[i] = Sprite(templateWidths[i], 60f);
            b.pTemplates_default_shadow[i] = Sprite(templateWidths[i], 60f);
            b.pTemplates_grayscale[i] = Sprite(templateWidths[i], 60f);
            b.pTemplates_grayscale_shadow[i] = Sprite(templateWidths[i], 60f);
        }
        return b;
    }

    public static AudioSource Source(string name, Transform parent, AudioClip clip = null, bool loop = false)
    {
        var s = Obj(name, parent).AddComponent<AudioSource>();
        s.clip = clip;
        s.loop = loop;
        return s;
    }

    public static AudioClip Sound(string name, float length = 1f) => new AudioClip(name, length);

    // The main camera: orthographic, tagged MainCamera, with the scripts' camera component and the
    // camera animations a scene plays.
    public static Camera Camera(params string[] clips)
    {
        var go = Obj("Main Camera", null, 0f, 0f, -10f);
        go.tag = "MainCamera";
        var cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 5.4f;
        go.AddComponent<s_Camera>();
        if (clips.Length > 0)
        {
            var list = new List<AnimationClip>();
            foreach (string c in clips) list.Add(Clip(c, 0.5f));
            Anim(go, false, list.ToArray());
        }
        return cam;
    }
}
