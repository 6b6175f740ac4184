using UnityEngine;
using Xunit;

// Job 10: the bonuses. A bonus stands in for any colour in a line (or three bonuses match on their
// own); matched, it goes off through s_Bonus_explosion.
public class BonusTests
{
    // A profile, the level from this grid, the task popup clicked away, then the bird at `from`
    // moved to `to` to finish a line with the bonus.
    static Play Move(string grid, string from, string to) => Play.Level("eggs 0\n" + grid).Do("cell " + from, "cell " + to);

    static void Rows(Play play, params string[] rows)
    {
        for (int i = 0; i < rows.Length; i++) Assert.Contains("row " + (i + 1) + ": " + rows[i], play.Screen);
    }

    [Fact]
    public void TheBombBurnsBirdsAroundItBreaksWallsUnbindsBoundOnesAndLeavesEggsAndCats()
    {
        var play = Move("task DestroyWalls 0\nB3 W  BB2 B6\nB1 X1 .   B1\nE4 C1 WB  .\nR  -  -   -\n", "4 2", "3 2");
        Rows(play, ".   .   B2  B6", ".   .   .   .", "E4  C1  W   .");
        // 2 birds matched 30, bomb 50, burned bird 15, wall 70, unbound bird 30, bound wall's first hit 35.
        // The wall broken counts for the gold task; the bound wall only lost its bond.
        Assert.True(play.Shows("score 230, moves 1, quest 1 of 1, gold task open") && play.Shows("text Game_GUI/task: 01"));
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { s_Player.bonusesUsed, s_Player.award_BonusesActivated,
            s_Player.award_BirdsWereBurned, s_Player.award_WallsDestroyed, s_Player.award_BirdsUnbounded });
    }

    [Fact]
    public void FireworksRocketsFlyFourWaysToTheEdgeAndHitEverythingOnTheWayButCats()
    {
        var play = Move(".  B3  .  .  B6\nB1 X2  .  W  C1\n.  E4  .  B1 .\n.  BB5 .  .  .\nR  -   -  -  -\n", "4 3", "3 2");
        Rows(play, ".   .   .   .   B6", ".   .   .   .   C1", ".   .   .   .   .", ".   B5  .   .   .");
        // 2 birds 30, fireworks 55, the bird flown off 15, wall 70, unbound bird 30; the egg goes unscored.
        Assert.True(play.Shows("score 200, moves 1, quest 1 of 1, gold task failed"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { s_Player.bonusesUsed, s_Player.award_WallsDestroyed, s_Player.birdsMatched[2] });
    }

    [Fact]
    public void ChainLightningStrikesBirdOfTheLinesColourAfterBirdUnbindingBoundOnesAndSparingEggs()
    {
        var play = Move("B2 X3  .  .  B2\n.  .   .  .  .\nB2 BB2 .  E2 B3\n.  .   B2 .  B2\nR  -   -  -  .\n", "3 4", "3 1");
        Rows(play, ".   .   .   .   .", ".   .   .   .   .", ".   B2  .   E2  B3", ".   .   .   .   .");
        // 2 birds 30, lightning 60, three birds struck 45, one unbound 30.
        Assert.True(play.Shows("score 165, moves 1, quest 1 of 1, gold task failed"));
        Assert.Equal(new[] { 1, 5 }, new[] { s_Player.award_BirdsUnbounded, s_Player.birdsMatched[1] });
    }

    [Fact]
    public void PaintDropsRepaintOtherBirdsInTheLinesColourKeepingBoundsThenNewLinesMatch()
    {
        var play = Move("B1 X4  .  .  B2\n.  .   .  .  B1\nB3 BB2 .  E2 B3\n.  .   B1 .  B1\nR  -   -  -  .\n", "3 4", "3 1");
        // Column 5, painted, flew off as a line of four.
        Rows(play, ".   .   .   .   .", ".   .   .   .   .", "B1  BB1 .   E2  .", ".   .   .   .   .");
        // 2 birds 30, paint 65, four birds painted 100, the line of four 60.
        Assert.True(play.Shows("score 255, moves 1, quest 1 of 1, gold task failed"));
        Assert.Equal(new[] { 4, 1, 0 }, new[] { s_Player.award_BirdsPainted, s_Player.award_BonusesActivated, s_Game.instance.dropsCount });
    }

    [Fact]
    public void ThreeBonusesMatchOnTheirOwnAndABonusInABlastGoesOffInARandomColour()
    {
        var play = Move("colors 0 0 1 0 0 0\nX1 X1 .  .  B2\n.  .  .  X4 .\n.  .  X1 .  B1\nR  -  -  -  -\n", "3 3", "3 1");
        Rows(play, ".   .   .   .   B3", ".   .   .   .   .", ".   .   .   .   B3");
        // Three bombs 150, the paint they set off 65, two birds painted 50.
        Assert.True(play.Shows("score 265, moves 1, quest 1 of 1, gold task failed"));
        Assert.Equal(4, s_Player.bonusesUsed);
    }
}
