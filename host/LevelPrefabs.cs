// The level scenes' prefab bank (s_Prefabs) and board pieces: the idle pieces at the indices the
// scripts use, and the moves, matches and effects each object plays, blank placeholders whose clips
// carry the events their scripts define.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// Bank rebuilds the bank on each call and destroys every asset made through Asset since the
/// previous call; Board and Name convert between grid tokens and pieces using Pieces and
/// figureIndex. Bank fills the static fields, so anything that reads them, and any wall made by
/// Piece, depends on Bank having run first.
/// </summary>
public static class LevelPrefabs
{
    // Board pieces: the grid letters, objType, small, bounded, the bank index of kind 0, the index
    // step per kind and the highest kind (0: no kind). The bank: 0-5 birds, 6-11 bound birds, 12-15
    // bonuses, 16-20 cats, 21 crow, 22 bound crow, 23 wall, 24 bound wall, 33 energy block, 34/36/38
    // cages and 35/37/39 keys of colours 1-3, 40 life buoy, 41 fire, 42 extinguisher, 43-58 figure
    // parts, 59 box, 60 shovel, 61 food, 62 snowball; the others blank.
    public static readonly (string letters, int type, bool small, bool bounded, int index, int step, int kinds)[] Pieces =
    {
        ("B", 1, false, false, -1, 1, 6), ("BB", 1, false, true, 5, 1, 6), ("E", 1, true, false, -1, 1, 6), ("EB", 1, true, true, 5, 1, 6),
        ("X", 4, false, false, 11, 1, 4), ("C", 5, false, false, 15, 1, 5), ("CR", 6, false, false, 21, 0, 0), ("CRB", 6, false, true, 22, 0, 0),
        ("ECR", 6, true, false, 21, 0, 0), ("W", 7, false, false, 23, 0, 0), ("WB", 7, false, true, 24, 0, 0), ("EW", 7, true, false, 23, 0, 0),
        ("EWB", 7, true, true, 24, 0, 0), ("A", 10, false, false, 33, 0, 0), ("N", 3, false, false, 32, 2, 3), ("K", 2, false, false, 33, 2, 3),
        ("L", 11, false, false, 40, 0, 0), ("F", 12, false, false, 41, 0, 0), ("FE", 13, false, false, 42, 0, 0), ("D", 14, false, false, 59, 0, 0),
        ("S", 15, false, false, 60, 0, 0), ("M", 16, false, false, 61, 0, 0), ("O", 18, false, false, 62, 0, 0),
    };

    // The bank index of part 0 of figures 1-5 (objType 21-25; figure 2 has parts 0-3, the others 0-2).
    static readonly int[] figureIndex = { 0, 43, 46, 50, 53, 56, 59 };

    /// <summary>
    /// These stay null until Bank runs; EditorMode.Scene hands Light to s_Editor.
    /// </summary>
    public static GameObject Light, SeaLight, MoveFx;
    public static GameObject[] Walls;
    /// <summary>
    /// Created anew by each Bank; Piece gives it to every wall (objType 7) it makes, so a wall
    /// keeps the instance from the Bank that preceded it.
    /// </summary>
    static TWallInfo wall;
    /// <summary>
    /// Holds every asset made through Asset, from Bank or any other caller, until the next Bank
    /// destroys them.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    public static GameObject Asset(string name)
    {
        var go = Prefab(name);
        made.Add(go);
        return go;
    }

    static GameObject Animated(string name, params AnimationClip[] clips)
    {
        var go = Asset(name);
        Spr(go);
        Animator(go, clips);
        return go;
    }

    // An effect that removes itself when its clip ends.
    static GameObject Spent(string name)
    {
        // One 0.5-second clip whose Kill event falls at its end; s_Wall_explosion is the script
        // for every such effect, including burn and the shocked birds.
        var go = Animated(name, Clip(name, 0.5f, "Kill"));
        go.AddComponent<s_Wall_explosion>();
        return go;
    }

    static GameObject Particles(string name, Transform parent)
    {
        var go = SprObj(name, parent);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    // A board piece as the bank and the board hold it; a cat has its drop-hint bubble.
    public static s_Object Piece(GameObject go, int type, int kind, int index, bool small, bool bounded)
    {
        // Every piece gets a sprite and a looping idle Animator; walls also get the shared wall
        // info, and only cats (objType 5) go on to build the bubble.
        var o = go.AddComponent<s_Object>();
        o.sprRend = Spr(go);
        Animator(go, Loop("idle"));
        o.tr = go.transform;
        (o.objType, o.kind, o.index, o.small, o.bounded) = (type, kind, index, small, bounded);
        if (type == 7) o.wallInfo = wall;
        if (type != 5) return o;
        // The bubble sits 0.8 above the cat and starts inactive; its hide clip fires
        // BubbleAnimOnFinish at 0.3 seconds.
        o.bubble = Inactive(SprObj("bubble", go.transform, 0f, 0.8f));
        Anim(o.bubble, false, Clip("bubble_0_show", 0.3f), Clip("bubble_0_hide", 0.3f, "BubbleAnimOnFinish"));
        o.bubble.AddComponent<s_Bubble>();
        SprObj("icon", o.bubble.transform);
        return o;
    }

    // The piece a grid token names (letters and kind; G and figure and part for a figure part).
    public static s_Object Board(GameObject go, string letters, string digits)
    {
        // k is -1 when there are no digits, and f = k / 10, which truncates -1 to 0. For G21, k =
        // 21 and f = 2 with part 1: 46 + 1 = 47 is below 50, so the piece is objType 22, kind 1,
        // bank index 47. G24 gives 50, which is not below 50, so it falls through to the Pieces
        // lookup; G has no entry there, so it throws.
        int k = digits.Length > 0 ? int.Parse(digits) : -1, f = k / 10;
        if (letters == "G" && f >= 1 && f <= 5 && figureIndex[f] + k % 10 < figureIndex[f + 1])
            return Piece(go, 20 + f, k % 10, figureIndex[f] + k % 10, false, false);
        int e = Array.FindIndex(Pieces, p => p.letters == letters);
        // Kindless entries accept no digits and the others a kind from 1 to their highest; B alone
        // also takes 98 or 99. So C3 passes, while C6, W2 and an unlisted token throw
        // FormatException.
        if (e < 0 || (Pieces[e].kinds == 0 ? k != -1 : (k < 1 || k > Pieces[e].kinds) && !(letters == "B" && k >= 98 && k <= 99)))
            throw new FormatException("level grid: unknown piece '" + letters + digits + "'");
        var p = Pieces[e];
        k = Math.Max(k, 0);
        // k of -1 becomes 0 for kindless pieces; the index is index + step × kind. So B3 is 2, BB3
        // is 8, N2 is 36 and K2 is 37, while B98 and B99 take index 0, and B98 is made bounded.
        return Piece(go, p.type, k, k >= 98 ? 0 : p.index + p.step * k, p.small, p.bounded || k == 98);
    }

    // A piece's grid token.
    public static string Name(s_Object o)
    {
        // Figure parts read back as Board expects them: objType 22 with kind 1 gives G21.
        if (o.objType >= 20 && o.objType <= 25) return "G" + (o.objType - 20) + o.kind;
        // Pieces has one entry per combination of objType, small and bounded, so the first match
        // is the only one; kind is not part of the key and is appended only for kinded entries, as
        // in W for a wall or C3 for a cat.
        var p = Array.Find(Pieces, e => e.type == o.objType && e.small == o.small && e.bounded == o.bounded);
        // A tuple that is not found comes back with null letters, so a blank bank piece of objType
        // 0 reads ?0.
        return p.letters == null ? "?" + o.objType : p.letters + (p.kinds > 0 ? o.kind.ToString() : "");
    }

    // s_Prefabs: the idle pieces, then each object's move, match and effect prefabs.
    public static void Bank()
    {
        foreach (var go in made) UnityEngine.Object.Destroy(go);   // the last scene's prefabs
        made.Clear();
        var p = Obj("Prefabs").AddComponent<s_Prefabs>();
        // Built before the pieces because Piece copies wall into each wall it makes; its animator
        // slot is filled once the idle pass is done.
        wall = new TWallInfo { pWallAnimator = new Animator[1], pWallExplosion = new[] { Spent("wall_explosion"), Spent("wall_unbound") } };
        var idle = p.pObjectsIdleAnimators = new s_Object[63];
        // Kindless entries make kind 0 only and kinded ones make kinds 1 up to their highest;
        // small entries make none because the loop test fails at once. So B fills 0-5, BB 6-11, X
        // 12-15, C 16-20, N 34, 36 and 38, and K 35, 37 and 39, with assets named like B1 or W0.
        foreach (var e in Pieces)
            for (int k = e.kinds == 0 ? 0 : 1; k <= e.kinds && !e.small; k++)
                idle[e.index + e.step * k] = Piece(Asset(e.letters + k), e.type, k, e.index + e.step * k, false, e.bounded);
        // Figure 1 fills 43-45, figure 2 46-49, and so on up to figure 5 at 56-58; each part's
        // kind is its number within the figure.
        for (int f = 1; f <= 5; f++)
            for (int i = figureIndex[f]; i < figureIndex[f + 1]; i++) idle[i] = Piece(Asset("G" + f + (i - figureIndex[f])), 20 + f, i - figureIndex[f], i, false, false);
        // The slots still empty, 25 to 32, get blank objType 0 pieces, which leaves no slot null.
        for (int i = 0; i < idle.Length; i++) idle[i] = idle[i] ?? Piece(Asset("idle_" + i), 0, 0, i, false, false);
        // All walls made above share this TWallInfo's pWallAnimator array, so filling slot 0 now
        // reaches them too.
        wall.pWallAnimator[0] = idle[23].GetComponent<Animator>();
        Walls = new[] { idle[23].gameObject, idle[24].gameObject };

        // These few prefabs are shared by reference across all colours and several of the animator
        // sets below.
        var chosen = Animated("chosen", Loop("chosen"));
        var move = Animated("move", Loop("move"));
        move.AddComponent<s_MovingObject>();
        var fly = Animated("fly", Loop("fly"));
        fly.AddComponent<s_FlyingBird>();
        // GrowUpEvent fires at 0.4 seconds and Kill at the end, 0.6.
        var grow = Animated("growup", Clip("growup", 0.6f, "GrowUpEvent@0.4", "Kill"));
        grow.AddComponent<s_GrowupBird>();
        var matchCat = new[] { Animated("match_cat_0", Loop("fly")), Animated("match_cat_1", Loop("fly")) };
        p.pBirds_Animators = new TBirdAnimators[7];
        // Entries 0-5 carry an egg that is a small bird of kind k + 1 at index k; entry 6's egg is
        // a small crow with objType 6, kind 0 and index 21.
        for (int k = 0; k < 7; k++)
            p.pBirds_Animators[k] = new TBirdAnimators { chosen = chosen, fly = fly, growup = grow, move = new[] { move, move, move, move },
                matchCat = matchCat, egg = Piece(Asset("egg_" + k), k < 6 ? 1 : 6, k < 6 ? k + 1 : 0, k < 6 ? k : 21, true, false).gameObject };
        p.pBirds_Burn = Spent("burn");
        p.pBirds_Unbound = Animated("unbound", Clip("unbound", 0.5f, "OnFinishAnimation"));
        p.pBirds_Unbound.AddComponent<s_UnboundBird>();

        // Bonuses: 1 the bomb; 2 fireworks with a rocket per colour (1-6); 3 chain lightning with its
        // stroke (1) and a shocked bird per colour (2-7); 4 paint with a burst (0-5) and a drop (6-11)
        // per colour.
        var fireworks = new GameObject[7];
        var lightning = new GameObject[8];
        var paint = new GameObject[12];
        fireworks[0] = Blast(2);
        lightning[0] = Blast(3);
        // The stroke loops until its fade-out clip, which fires Kill at its end, 0.3 seconds in.
        lightning[1] = Animated("lightning", Loop("bonus_3_lightning"), Clip("bonus_3_ligthning_fadeout", 0.3f, "Kill"));
        lightning[1].AddComponent<s_Bonus3_lightning>();
        // Slot 0 of fireworks and lightning holds the bonus's own explosion; c = 3, for instance,
        // fills fireworks[3], lightning[4], paint[2] and paint[8].
        for (int c = 1; c <= 6; c++)
        {
            fireworks[c] = Animated("rocket_" + c, Loop("rocket"));
            fireworks[c].AddComponent<s_Bonus2_rocket>().color = c;
            lightning[1 + c] = Spent("shocked_" + c);
            paint[c - 1] = Blast(4);
            paint[5 + c] = Animated("paint_drop_" + c, Loop("drop"));
            var d = paint[5 + c].AddComponent<s_Bonus4_drop>();
            d.fx_obj = Inactive(SprObj("splash", paint[5 + c].transform));
            d.fx_1 = Particles("fx_1", paint[5 + c].transform);
            d.fx_2 = Particles("fx_2", paint[5 + c].transform);
            d.fx_3 = Particles("fx_3", paint[5 + c].transform);
            d.fx_4 = Particles("fx_4", paint[5 + c].transform);
        }
        // Bonus kind k sits at index k - 1, and every entry uses the shared move prefab; the
        // bomb's explosion array holds a single Blast(1).
        p.pBonuses_Animators = new[] { new TBonusAnimators { move = move, explosion = new[] { Blast(1) } },
            new TBonusAnimators { move = move, explosion = fireworks }, new TBonusAnimators { move = move, explosion = lightning },
            new TBonusAnimators { move = move, explosion = paint } };

        // Cats: the boss cat (4) walks with move[direction], the seller (5) jumps with move[0].
        var walk = Animated("cat_move", Loop("cat_move"));
        walk.AddComponent<s_MovingCat>();
        var jump = Animated("cat_jump", Clip("cat_jump", 0.3f, "DoJumpEvent"));
        jump.AddComponent<s_JumpingCat>();
        // Creation fires FinishCreating at 0.3; the drop clip fires MiddleDrop at 0.2,
        // FinishDroping at 0.4 and Kill at its end, 0.5.
        var drop = Animated("cat_drop", Clip("Cat_1_drop_create", 0.3f, "FinishCreating"),
            Clip("Cat_1_drop_drop", 0.5f, "MiddleDrop@0.2", "FinishDroping@0.4", "Kill"));
        var dc = drop.AddComponent<s_DropedCat>();
        dc.cat = SprObj("cat", drop.transform);
        dc.fx = SprObj("fx", drop.transform);
        // Cat kinds 1-5 sit at indices 0-4. Select calls MatchCat for each element, so each kind
        // gets its own match prefab, while all share the drop and the walking or jumping prefab.
        p.pCats_Animators = Enumerable.Range(1, 5).Select(k => new TCatAnimators { match = MatchCat(), drop = drop,
            move = k == 5 ? new[] { jump } : new[] { walk, walk, walk, walk } }).ToArray();
        p.pDropBubbles = Sprites(13);

        // MiddleAnimEvent and FinishAnimEvent each end their own 0.5-second clip.
        var eb = Animated("energy_match", Clip("eb_idle", 0f), Clip("eb_0_match", 0.5f, "MiddleAnimEvent"), Clip("reactor_match_0", 0.5f, "FinishAnimEvent"));
        var sEb = eb.AddComponent<s_EnergyBlock>();
        sEb.anim = eb.GetComponent<Animator>();
        sEb.sprRend = eb.GetComponent<SpriteRenderer>();
        sEb.plObj = SprObj("platform", eb.transform);
        p.pEnergyBlock_Animator = new TEnergyBlockAnimator { chosen = chosen, move = move, match = eb };

        // CageMiddleEvent fires at 0.3 and CageHideEvent at the end, 0.6; the chick is an inactive
        // child made by Chick.
        var cage = Animated("nestling_match", Clip("nestling_idle", 0f), Clip("nestling_0_match", 0.6f, "CageMiddleEvent@0.3", "CageHideEvent"));
        var n = cage.AddComponent<s_Nestling>();
        (n.tr, n.anim, n.sprRend, n.sFlyingNestling) = (cage.transform, cage.GetComponent<Animator>(), cage.GetComponent<SpriteRenderer>(), Chick(cage));
        n.lightsSpr = new[] { SprObj("light", cage.transform).GetComponent<SpriteRenderer>() };
        n.fx_0_rend = SprObj("fx_0", cage.transform).GetComponent<SpriteRenderer>();
        n.fx_1_rend = SprObj("fx_1", cage.transform).GetComponent<SpriteRenderer>();
        // All three colours share the one cage prefab, and all three keys share the move prefab.
        p.pNestling_Animators = new[] { new TNestlingAnimator { match = cage }, new TNestlingAnimator { match = cage }, new TNestlingAnimator { match = cage } };
        p.pKey_Animators = new[] { new TKeyAnimator { move = move }, new TKeyAnimator { move = move }, new TKeyAnimator { move = move } };

        // Built like the cage, with BuoyMiddleEvent at 0.3 and BuoyHideEvent at 0.6.
        var buoy = Animated("life_buoy_match", Clip("life_buoy_idle", 0f), Clip("life_buoy_0_match", 0.6f, "BuoyMiddleEvent@0.3", "BuoyHideEvent"));
        var sn = buoy.AddComponent<s_SeaNestling>();
        (sn.tr, sn.anim, sn.sprRend, sn.sFlyingNestling) = (buoy.transform, buoy.GetComponent<Animator>(), buoy.GetComponent<SpriteRenderer>(), Chick(buoy));
        p.pSeaNestling_Animator = new TSeaNestlingAnimator { match = buoy, move_lifebuoy = move };

        // StartFxEvent fires at 0.1, BlowOutEvent at 0.3, StopFxEvent at 0.6 and FinishEvent at
        // the end, 0.8.
        var ext = Animated("extinguisher_match", Clip("extinguisher_idle", 0f),
            Clip("extinguisher_0_match", 0.8f, "StartFxEvent@0.1", "BlowOutEvent@0.3", "StopFxEvent@0.6", "FinishEvent"));
        var se = ext.AddComponent<s_Extinguisher>();
        (se.anim, se.sprRend) = (ext.GetComponent<Animator>(), ext.GetComponent<SpriteRenderer>());
        var foam = Inactive(Particles("fx", ext.transform));
        (se.fx0, se.fx0_rend) = (foam.GetComponent<ParticleSystem>(), foam.GetComponent<SpriteRenderer>());
        p.pExtinguisher_Animator = new TExtinguisherAnimator { move = move, match = ext };

        // FinishEvent ends the 0.6-second match; three particle children fill the fx fields.
        var dig = Animated("box_match", Clip("box_idle", 0f), Clip("box_0_match", 0.6f, "FinishEvent"));
        var sb = dig.AddComponent<s_Box>();
        (sb.anim, sb.sprRend) = (dig.GetComponent<Animator>(), dig.GetComponent<SpriteRenderer>());
        GameObject fx0 = Particles("fx_0", dig.transform), fx1 = Particles("fx_1", dig.transform), fx2 = Particles("fx_2", dig.transform);
        (sb.fx0, sb.fx0_rend, sb.fx1, sb.fx1_rend, sb.fx2, sb.fx2_rend) = (fx0.GetComponent<ParticleSystem>(), fx0.GetComponent<SpriteRenderer>(),
            fx1.GetComponent<ParticleSystem>(), fx1.GetComponent<SpriteRenderer>(), fx2.GetComponent<ParticleSystem>(), fx2.GetComponent<SpriteRenderer>());
        p.pShovel_Animator = new TShovelAnimator { move = move, match = dig };

        // The assembled figure, which flies to the middle and wins the level.
        var figure = Asset("figure");
        Spr(figure);
        var sf = figure.AddComponent<s_Figure>();
        sf.tr = figure.transform;
        sf.shadowObj = Inactive(SprObj("shadow", figure.transform));
        (sf.shadowSprRend, sf.shadowTr) = (sf.shadowObj.GetComponent<SpriteRenderer>(), sf.shadowObj.transform);
        // Six entries, each with four parts; Enumerable.Repeat yields the one value four times, so
        // every part uses the same move and figure prefabs.
        p.pFigure_Animator = Enumerable.Range(0, 6).Select(f => new TFigureAnimator {
            parts = Enumerable.Repeat(new TFigurePartAnimator { move = move, match = figure }, 4).ToArray() }).ToArray();
        p.pFood_Animator = new TFoodAnimator { move = move };
        p.pSnowBall_Animator = new TSnowBallAnimator { move = new[] { move, move, move, move } };

        // These statics are made through Asset, so the next Bank destroys and replaces them.
        Light = Asset("light");
        Spr(Light);
        SeaLight = Inactive(Asset("sea_light"));   // shown only while lit, when it mirrors the sea nestling
        Spr(SeaLight);
        SeaLight.AddComponent<s_SeaNestling_light>();
        MoveFx = Asset("moveFx");
        Spr(MoveFx);
    }

    // A bonus's explosion: it acts in the middle of its clip and goes at the end.
    static GameObject Blast(int kind)
    {
        // Activate fires at 0.2 and Kill at the end, 0.5; Blast(2), for example, is named
        // bonus_2_explosion.
        var go = Animated("bonus_" + kind + "_explosion", Clip("bonus_" + kind + "_explosion", 0.5f, "Activate@0.2", "Kill"));
        go.AddComponent<s_Bonus_explosion>();
        return go;
    }

    // The nestling that flies off once freed.
    static s_FlyingNestling Chick(GameObject parent)
    {
        var go = Inactive(SprObj("nestling", parent.transform));
        Animator(go, Loop("nestling_fly"));
        return go.AddComponent<s_FlyingNestling>();
    }

    // A matched cat: it takes up to four birds and flies off with a word in its bubble.
    static GameObject MatchCat()
    {
        var go = Asset("cat_match");
        Spr(go);
        var m = go.AddComponent<s_MatchCat>();
        (m.speedAcc, m.speedMax) = (20f, 10f);
        Inactive(SprObj("fly_animation", go.transform));
        m.birds = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Four inactive bird children with looping fly states, each pointing back to this
            // s_MatchCat.
            m.birds[i] = Inactive(SprObj("bird_" + i, go.transform));
            Animator(m.birds[i], Loop("fly"));
            m.birds[i].AddComponent<s_MatchCatBird>().sMatchCat = m;
        }
        m.bubbles = new GameObject[6];
        // Six inactive bubbles sit 1 unit above the cat; each is stored in bubbles and given a
        // text child.
        for (int i = 0; i < 6; i++) Text("text", (m.bubbles[i] = Inactive(SprObj("bubble_" + i, go.transform, 0f, 1f))).transform);
        return go;
    }
}
