/*
 * Builds level 0 from a grid with "cat" rule lines in front, plays it through the Play host and
 * checks the printed rows, the status line and counters on s_Player and s_LevelOptions. The Level
 * helper adds an energy-blocks mission with no eggs, so the board holds only the grid's pieces and
 * the cats. A move is two "cell x y" picks, the piece then its target, with x the column and y the
 * row. Count tallies a token on the printed screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 11: cats dropped by their conditions, landing, walking and jumping cats, cats matched with
// birds and what a matched cat leaves, through the host's level scene.
public class CatTests
{
    // A profile, then level 0 built from an energy-blocks grid with no eggs, its task popup clicked away.
    static Play Level(string grid) => Play.Level("mission EnergyBlocks\neggs 0\n" + grid);

    [Fact]
    public void StartLevelCatsDropOnceOnTheirPlaceCrushingThePieceThere()
    {
        // Cat 4 is placed at 2 2, the B2's cell, and row 2 shows C4 there before any move, with a
        // score of 15 already on the status line.
        var play = Level("cat 2 Start_level 0\ncat 4 Start_level 0 at 2 2\nB1 .  .  .\n.  B2 .  .\nR  .  .  B3\n");
        Assert.True(play.Shows("row 2: .   C4  .   .") && play.Shows("score 15, moves 0, quest 1 of 1, gold task open"));
        play.Do("cell 1 1", "cell 2 1");   // the cat walks off its place, and none drops there again
        Assert.Equal(new[] { 0, 1 }, new[] { play.Count("C2"), play.Count("C4") });
    }

    [Fact]
    public void LessThenDropsItsCountOfCatsWhileFewerCatsThanItsValueCountingThoseQueued()
    {
        // The board starts with one C1. Cat 2 (fewer than 2) drops both of its two; cat 3 (fewer
        // than 3) then sees 1 + 2 = 3 cats and stays back, as it still does after a move.
        var play = Level("cat 2 Less_then 2 count 2\ncat 3 Less_then 3\nC1 .  .  .  .  .  .\n.  .  .  B1 .  .  .\nR  .  .  .  .  .  B2\n");
        Assert.Equal(new[] { 1, 2, 0 }, new[] { play.Count("C1"), play.Count("C2"), play.Count("C3") });
        play.Do("cell 7 3", "cell 6 3");
        Assert.Equal(new[] { 2, 0 }, new[] { play.Count("C2"), play.Count("C3") });
    }

    [Fact]
    public void BonusConditionsDropWhenFewEnoughOfTheirBonusesAreOnTheBoardOrInCats()
    {
        const string Row2 = ".  .  .  B1 .  .  .\n";
        // With X1, X3 and X4 but no X2 on the board, only cats 2 and 4 drop. The value is a
        // ceiling the count may reach: one chain lightning against Chainlightnings_less_then 1
        // still lets cat 4 fall, while one bomb against 0 keeps cat 1 back.
        var play = Level("cat 1 Bombs_less_then 0\ncat 2 Fireworks_less_then 0\ncat 3 Paints_less_then 0\ncat 4 Chainlightnings_less_then 1\n"
            + "cat 5 Wall_and_bombs_less_then 0\nX1 .  X3 .  X4 .  W\n" + Row2 + "R  .  .  .  .  .  .\n");
        Assert.Equal(new[] { 0, 1, 0, 1, 0 }, Enumerable.Range(1, 5).Select(k => play.Count("C" + k)));
        // With no bomb the wall brings its cat; a paint that a dropping cat carries counts as one.
        play = Level("cat 5 Wall_and_bombs_less_then 0\ncat 1 Bombs_less_then 0\ncat 3 Start_level 0 at 1 3 Drop_bonus 4\n"
            + "cat 4 Paints_less_then 0\nX2 .  .  .  .  .  W\n" + Row2 + ".  .  .  .  .  .  R\n");
        Assert.Equal(new[] { 1, 0, 1, 0, 1 }, Enumerable.Range(1, 5).Select(k => play.Count("C" + k)));
    }

    [Fact]
    public void AShadowShowsWhereACatDropsTheNextTurnAndTakesNoCarriedPiece()
    {
        var play = Level("cat 1 Less_then 1 shadow\n.  B1 .  B2 .\n.  .  .  .  .\nR  .  .  .  A\n");
        Assert.True(play.Shows("row 2: .   .   s1  .   .") && play.Count("C1") == 0);
        // Moving A onto the shadow cell is refused: it stays at 5,3, shown as A*, and no move is
        // counted.
        play.Do("cell 5 3", "cell 3 2");
        Assert.True(play.Shows("row 3: R   .   .   .   A*") && s_Player.moves == 0);
        play.Do("cell 2 1", "cell 3 2");   // the bird walks there and the cat falls on it
        Assert.True(play.Shows("row 2: .   .   C1  .   .") && play.Shows("score 15, moves 1, quest 1 of 1, gold task failed"));
    }

    [Fact]
    public void QueuedCatsDropOnlyWhenThereIsACatCellForEachOfThem()
    {
        var play = Level("cat 1 Less_then 9 count 3\n.  B1 .  B2 .  B3 .  B4 .\n.  .  .  .  .  .  .  .  .\nR  .  .  .  .  .  B5 .  .\n");
        Assert.Equal(0, play.Count("C1"));   // B5 leaves two cells with four free neighbours
        // Once B5 leaves 7,3, the cell above it has four free neighbours too, and with three such
        // cells all three queued cats drop, at 3,2, 5,2 and 7,2.
        play.Do("cell 7 3", "cell 9 3");
        Assert.True(play.Shows("row 2: .   .   C1  .   C1  .   C1  .   ."));
    }

    // Two pairs of cat cells: the second cat of a pair finds no cell left and goes back to the queue.
    [Fact]
    public void ACatLeftWithoutACellGoesBackToTheQueue()
    {
        var play = Level("cat 1 Less_then 9 count 3\n.  .  .  B1 B2 .  .  .\n.  .  .  .  .  .  .  .\nR  .  .  .  .  .  .  .\n");
        Assert.Equal(2, play.Count("C1"));
        // The cat that found no cell stays in levelCats as one not yet dropped, with a count of 1.
        Assert.Single(s_LevelOptions.instance.levelCats, c => !c.droped && c.count == 1);
    }

    [Fact]
    public void AnInfiniteCatDropsAgainAtItsPlaceOnceNoCatIsThere()
    {
        var play = Level("cat 4 Less_then 9 at 3 2 infinite\nB1 .  .  .  .\n.  .  .  .  .\nR  .  .  .  B2\n").Do("cell 1 1", "cell 2 1");
        Assert.True(play.Shows("row 2: .   C4  .   .   .") && play.Count("C4") == 1);   // it walked off its place
        play.Do("cell 2 1", "cell 1 1");
        Assert.True(play.Shows("row 2: .   .   C4  .   .") && play.Count("C4") == 2);
    }

    [Fact]
    public void ADroppedCatLandsFullGrownOnItsCellCarryingItsDropHint()
    {
        var play = Level("cat 1 Start_level 0 at 1 1 Drop_key 0\nE3 .  .\n.  .  .\nR  .  B2\n");
        Assert.True(play.Shows("row 1: C1  .   .") && play.Shows("score 0, moves 0, quest 1 of 1, gold task open"));
        s_Object cat = s_Level.instance.Map[1, 1].sObj;
        Assert.True(!cat.small && cat.info.event_name == TCatEvent.Drop_key && s_Level.instance.GetKeysCount(0) == 1);
        // The bubble over the cat shows entry 4 of pDropBubbles on its icon child.
        Assert.Same(s_Prefabs.instance.pDropBubbles[4], cat.bubble.transform.Find("icon").GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void AWalkingCatStepsToAFreeNeighbourEnteringArrowsOnlyTheirWay()
    {
        // The cat at 3,2 has - on three sides and steps up onto ^, shown as C4^; the cat at 5,2,
        // boxed in the same way, stays put rather than enter v.
        var play = Level("B1 .  ^  .  v\n-  -  C4 -  C4\nR  -  -  -  -\n").Do("cell 1 1", "cell 2 1");
        Assert.True(play.Shows("row 1: .   B1  C4^ .   v") && play.Shows("row 2: -   -   .   -   C4"));
    }

    [Fact]
    public void AJumpingCatJumpsEverySecondTurnToACellWithFreeNeighbours()
    {
        var play = Level("task NoJumpCats 0\nB1 .  .  .  C5\nB2 .  .  .  B3\nR  .  .  .  B4\n").Do("cell 1 1", "cell 2 1");
        Assert.True(play.Shows("row 1: .   B1  .   .   C5") && s_Player.jumpCats == 0);
        // The first turn leaves C5 at 5,1; on the second it lands at 3,2 and jumpCats reaches 1,
        // which the NoJumpCats 0 task marks as failed.
        play.Do("cell 2 1", "cell 1 1");
        Assert.True(play.Shows("row 1: B1  .   .   .   .") && play.Shows("row 2: B2  .   C5  .   B3") && s_Player.jumpCats == 1);
        Assert.True(play.Shows("score 0, moves 2, quest 1 of 1, gold task failed"));
    }

    [Fact]
    public void ACatIsTakenAwayWithTheBirdsOfOneColourAroundItTheSockNeedingFourTheTigerThree()
    {
        // C3 already has three B2 around it and goes at once; C1 has three B1 and waits for the
        // move that brings a fourth to 3,1.
        var play = Level("task MatchCats 2\ncat 2 Less_then 1\nB1 .  .  .  .  B2 .\n.  B1 C1 B1 B2 C3 B2\nR  .  B1 .  .  .  .\n");
        Assert.True(play.Shows("row 2: .   B1  C1  B1  .   .   .") && play.Shows("score 135, moves 0, quest 1 of 1, gold task open"));
        play.Do("cell 1 1", "cell 3 1");
        Assert.True(play.Shows("row 1: .   .   .   .   .   .   .") && play.Shows("score 330, moves 1, quest 1 of 1, gold task done"));
        Assert.Equal(1, play.Count("C2"));   // once no cat is left, the match brings a new one
        Assert.Equal(new[] { 2, 2, 0 }, new[] { s_Player.catsWereKilled, s_Player.award_CatsWereKilled, s_Player.birdsMatched[0] });
    }

    [Fact]
    public void AMatchedCatLeavesThePieceItsEventNames()
    {
        // Cat i is placed at column 2 + i / 4 * 3 and row 1 + i % 4, so the first four fill column
        // 2 and the rest column 5; i = 5, Drop_shovel, lands at 5 2.
        string cats = string.Concat(new[] { "Drop_key 1", "Drop_bonus 2", "Drop_energy_block 0", "Drop_life_buoy 0", "Drop_extinguisher 0",
            "Drop_shovel 0", "Drop_whiskx 0", "Drop_snowball 0" }.Select((e, i) => "cat 2 Start_level 0 at " + (2 + i / 4 * 3) + " " + (1 + i % 4) + " " + e + "\n"));
        var play = Level(cats + "B1 .  B1 B2 .  B2\nB3 .  B3 B4 .  B4\nB5 .  B5 B6 .  B6\nB1 .  B1 B2 .  B2\nR  -  -  -  -  -\n");
        Assert.True(play.Shows("row 1: .   K2  .   .   FE  .") && play.Shows("row 2: .   X2  .   .   S   .") && play.Shows("row 3: .   A   .   .   M   .")
            && play.Shows("row 4: .   L   .   .   O   .") && s_Player.catsWereKilled == 8);
    }
}
