// The story scenes (Story_intro, Story_Outro) and the credits.
using UnityEngine;
using TMPro;
using static Build;

static class StoryScenes
{
    /// <summary>
    /// The three names are the scene names EngineHost looks up when a scene is loaded.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Story_intro", Intro);
        EngineHost.RegisterScene("Story_Outro", Outro);
        EngineHost.RegisterScene("Credits", Credits);
    }

    // "Scenes" holds the story's skip button and its parts, each an inactive child whose clip
    // plays when the part before it hands over.
    static GameObject Story(TStoryKind kind, TButtonKind skip)
    {
        Camera();
        var go = Obj("Scenes");
        var story = go.AddComponent<s_StoryCommon>();
        story.kind = kind;
        // The skip button sits at the bottom right, (7, -4.5).
        story.skipBtn = Button("Skip", go.transform, skip, 7f, -4.5f);
        return go;
    }

    static GameObject Part(Transform parent, int index, string clip, params string[] events)
    {
        var go = Obj("Scene_" + index, parent);
        // Only Scene_0 starts active. Each part gets one 2-second clip carrying the given events.
        if (index > 0) Inactive(go);
        Anim(go, true, Clip(clip, 2f, events));
        return go;
    }

    static void Intro()
    {
        var go = Story(TStoryKind.Intro, TButtonKind.SkipIntro);
        var intro = go.AddComponent<s_Intro>();
        intro.sfx = Source("sfx", go.transform, Sound("intro", 8f));
        // Only the first part of each story carries CanSkip. The intro's first part also carries
        // ExplosionEvent, and every part ends with FinishEvent.
        var s0 = Part(go.transform, 0, "intro_scene_0", "CanSkip@0.5", "ExplosionEvent@1", "FinishEvent");
        var p0 = s0.AddComponent<s_Intro_Scene_0_0>();
        p0.fx0 = Obj("fx", s0.transform).AddComponent<ParticleSystem>();
        p0.astSprites = new[] { SprObj("asteroid_0", s0.transform), SprObj("asteroid_1", s0.transform) };
        var s1 = Part(go.transform, 1, "intro_scene_1", "FinishEvent");
        s1.AddComponent<s_Intro_Scene_0_1>();
        var zombie = SprObj("zombie", s1.transform);
        zombie.AddComponent<s_zombie_crowd_0>().anim = Anim(zombie, true, Loop("zombie_walk"));
        var s2 = Part(go.transform, 2, "intro_scene_2", "FinishEvent");
        s2.AddComponent<s_Intro_Scene_0_2>();
        var cat = SprObj("cat", s2.transform);
        cat.AddComponent<s_jumping_cat_0>().sprRends = new[] { cat.GetComponent<SpriteRenderer>() };
        Anim(cat, true, Clip("cat_jump", 1f, "ChangeSortingOrder@0.5", "Kill"));
        var s3 = Part(go.transform, 3, "intro_scene_3", "FinishEvent");
        s3.AddComponent<s_Intro_Scene_0_3>();
        // The array order must match the part indices, since part i is named Scene_i.
        intro.scenes = new[] { s0, s1, s2, s3 };
    }

    static void Outro()
    {
        var go = Story(TStoryKind.Outro, TButtonKind.SkipOutro);
        var outro = go.AddComponent<s_Outro>();
        outro.sfx = Source("sfx", go.transform, Sound("outro", 4f));
        var s0 = Part(go.transform, 0, "outro_scene_0", "CanSkip@0.5", "FinishEvent");
        s0.AddComponent<s_Outro_Scene_0_0>();
        var bird = Obj("bird", s0.transform, -4f, -2f);
        var b = bird.AddComponent<s_crowd_bird_0>();
        b.tr = bird.transform;
        b.anim = Anim(bird, true, Loop("bird_fly"));
        b.bodySr = Spr(bird);
        b.wingSr = Spr(Obj("wing", bird.transform));
        b.leg0Sr = Spr(Obj("leg_0", bird.transform));
        b.leg1Sr = Spr(Obj("leg_1", bird.transform));
        // The bird's three targets are fixed points on the first part: middle (0, -1), top (2, 2)
        // and finish (6, 3).
        b.middleTarget = Obj("middle", s0.transform, 0f, -1f).transform;
        b.topTarget = Obj("top", s0.transform, 2f, 2f).transform;
        b.finishTarget = Obj("finish", s0.transform, 6f, 3f).transform;
        b.bgTr = s0.transform;
        var s1 = Part(go.transform, 1, "outro_scene_1", "FinishEvent");
        s1.AddComponent<s_Outro_Scene_1_0>();
        outro.scenes = new[] { s0, s1 };
    }

    // The names roll up from the top of the screen; lines fade out past y 4.5 and -4.5.
    static void Credits()
    {
        Camera();
        // With no parent and a y of 3, every child's world y is its local y plus 3.
        var go = Obj("Credits", null, 0f, 3f);
        var c = go.AddComponent<s_Credits>();
        go.AddComponent<s_Input_Credits>();
        c.anim = Anim(go, false, Clip("show", 0.5f, "OnShowEvent"), Clip("hide", 0.5f, "OnHideEvent"));
        c.bgAnim = Anim(SprObj("Background", go.transform), false, Loop("bg"));
        c.sTr = Obj("Roll", go.transform).transform;
        c.pTitle = Prefab("title");
        // Each prefab gets a TextMeshPro component, so the title and name lines copied from them
        // can show text.
        c.pTitle.AddComponent<TextMeshPro>();
        c.pName = Prefab("name");
        c.pName.AddComponent<TextMeshPro>();
        c.leadingBlock = 0.5f;
        c.minY = -4.5f;
        c.maxY = 4.5f;
        // A local y of -7.5 under the Credits object at y 3 puts the Close button at world y -4.5,
        // the same height as the stories' skip buttons.
        c.buttonClose = Button("Close", go.transform, TButtonKind.Close, 7f, -7.5f);
    }
}
