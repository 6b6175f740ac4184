/*
 * Plays small level grids through Play and checks the missions and board objects by the rows,
 * counters and static level state that the host reports after each move. Level prefixes every grid
 * with no eggs and a nine-move gold task, Move is a pick followed by a target click, and Won
 * requires both the Completed state and medal 2. Several tests first try a wrong piece on a
 * mission object: it stays selected, shown with a trailing "*", and no move is counted.
 */
using UnityEngine;
using Xunit;

// Job 12: the missions and the board objects, played on level grids through the host.
public class MissionTests
{
    // A profile, then level 0 from this grid (no eggs, a gold task of 9 moves unless the grid sets
    // its own), its task popup clicked away.
    static Play Level(string grid) => Play.Level("eggs 0\ntask Moves 9\n" + grid);

    // Picks the piece at X1 Y1 and clicks X2 Y2.
    static Play Move(Play play, int x1, int y1, int x2, int y2) => play.Do("cell " + x1 + " " + y1, "cell " + x2 + " " + y2);

    /// <summary>
    /// Medal 2 is needed because a Completed state alone could come with a lower medal.
    /// </summary>
    static bool Won(Play play) => play.Shows("text ResultMessage/mission_state: Completed") && play.Shows("result medal 2");

    // Missions

    [Fact]
    public void AReactorTakesOnlyAnEnergyBlockAndEachChargedOneCountsDown()
    {
        // An ordinary bird on the reactor is refused: it stays at 1 1 and moves remain 0.
        var play = Move(Level("B1 . R\nA  . R\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: B1* .   R") && s_Player.moves == 0);
        Move(play, 1, 2, 3, 2);
        // The energy block at 1 2 empties row 2, and the mission counter drops to 01 with no
        // result window, as one charged reactor is left.
        Assert.True(play.Shows("row 2: .   .   .") && play.Shows("text Game_GUI/mission: 01") && s_Player.quest_objects_left == 1);
        Assert.Equal(0, s_Common.isResultMessageNow);
    }

    [Fact]
    public void AKeyOpensOnlyTheCageOfItsColourAndTheFreedNestlingWins()
    {
        // Key colour 2 does not fit cage 1.
        var play = Move(Level("mission Nestlings\nK2 . N1\nK1 . .\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: K2* .   N1") && s_Player.quest_objects_left == 1);
        Move(play, 1, 2, 3, 1);
        // The key stays in place, and freeing the only nestling brings the counter to 00 and the
        // win.
        Assert.True(play.Shows("row 1: K2  .   .") && play.Shows("text Game_GUI/mission: 00") && Won(play));
    }

    [Fact]
    public void OnlyALifeBuoyReachesTheSeaNestlingAndSavingItWins()
    {
        // Only the life buoy L reaches the sea cell.
        var play = Move(Level("mission SeaNestlings\nB1 . ~\nL  . .\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: B1* .   ~") && s_Player.quest_objects_left == 1);
        Move(play, 1, 2, 3, 1);
        // The sea is no platform once its nestling is gone.
        Assert.True(play.Shows("row 1: B1  .   -") && play.Shows("text Game_GUI/mission: 00") && Won(play));
    }

    [Fact]
    public void TheExtinguisherPutsOutAFireAndTheLastFireWins()
    {
        // Each extinguisher removes itself and its fire, so the counter falls from 02 to 01, and
        // the second move wins.
        var play = Move(Level("mission Fire\nFE . F\nFE . F\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: .   .   .") && play.Shows("text Game_GUI/mission: 01") && s_Common.isResultMessageNow == 0);
        Move(play, 1, 2, 3, 2);
        Assert.True(play.Shows("text Game_GUI/mission: 00") && Won(play));
    }

    [Fact]
    public void TheShovelDigsUpTheBoxAndTheLastBoxWins()
    {
        // The grid's own ClearField task replaces the default nine-move task.
        var play = Move(Level("mission Boxes\ntask ClearField 100\nS . D\n"), 1, 1, 3, 1);
        // The field left empty is all clean, which is the gold task.
        Assert.True(play.Shows("row 1: .   .   .") && s_Player.quest_objects_left == 0 && Won(play));
    }

    [Fact]
    public void SnowballsBroughtToItsPlaceBuildTheSnowmanThatWins()
    {
        // Snowman 2 needs two snowballs. The bird is refused first.
        var play = Move(Level("mission Snowman 2\nB1 . n\nO  . .\nO  . .\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: B1* .   n") && s_Player.moves == 0);
        Move(play, 1, 2, 3, 1);
        // One snowball delivered leaves the mission open.
        Assert.True(play.Shows("row 2: .   .   .") && s_Common.isResultMessageNow == 0);
        Move(play, 1, 3, 3, 1);
        Assert.True(Won(play));
    }

    [Fact]
    public void FoodFedToTheBossTakesItsHealthAndItsSleepWins()
    {
        // Boss 2 starts with health 2, and a bird does not lower it.
        var play = Move(Level("mission Boss 2\nB1 . b\nM  . .\nM  . .\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: B1* .   b") && s_Player.boss_health == 2);
        Move(play, 1, 2, 3, 1);
        // One food item leaves one health point.
        Assert.True(play.Shows("text Game_GUI/mission: 01") && s_Common.isResultMessageNow == 0);
        Move(play, 1, 3, 3, 1);
        Assert.True(play.Shows("text Game_GUI/mission: 00") && Won(play));
    }

    [Fact]
    public void FigurePartsFlyInAndCompleteTheFigureOnceLinedUp()
    {
        // The parts stand where the grid puts them, with no fly-in animation running at the start.
        var play = Level("mission Figure 1\ntask FigureMoves 3\nG10 G11 . G12\n.   .   . .\n");
        Assert.True(play.Shows("row 1: G10 G11 .   G12") && s_Common.isStartFigureAnimation == 0);
        // G12 is moved down to 3 2 first, which keeps the figure incomplete.
        Move(play, 4, 1, 3, 2);
        Assert.True(play.Shows("row 2: .   .   G12 .") && s_Common.isResultMessageNow == 0);
        Move(play, 3, 2, 3, 1);
        // Lining up G10, G11 and G12 in row 1 clears them. The two figure moves stay within the
        // task's three.
        Assert.True(play.Shows("row 1: .   .   .   .") && s_Player.figureMoved == 2 && Won(play));
    }

    // Board objects

    [Fact]
    public void RandomWallsComeOnFreePlatformsNotMarkedAndGrowNextTurn()
    {
        // The walls_1 line gives a wall that appears as EW only on the free platform 2 1. The
        // unmarked "-" cell at 2 2 gets none.
        var play = Level("walls_1 100 9 9\nB1 . w\nR  - w\n");
        Assert.True(play.Shows("row 1: B1  EW  w"));
        Move(play, 1, 1, 3, 1);
        // After the move, the EW at 2 1 has grown to W and a new EW stands on the vacated 1 1.
        Assert.True(play.Shows("row 1: EW  W   B1w") && play.Shows("row 2: R   -   w"));
    }

    [Fact]
    public void AClosedGateBlocksThePathAndAGateTurnsAfterItsTurnsBreakingWhatStandsOnIt()
    {
        // The closed gate at 2 1 blocks the only way to 3 1, so nothing moves.
        var play = Move(Level("B1 gc1 .\nB2 .   .\nR  -   -\n"), 1, 1, 3, 1);
        Assert.True(play.Shows("row 1: B1  gc1 .") && s_Player.moves == 0);
        Move(play, 1, 2, 2, 2);
        // One move turns the gate from gc1 to open g1.
        Assert.True(play.Shows("row 1: B1  g1  ."));
        play.Do("cell 1 1", "over 3 1");
        Assert.True(play.Shows("path 1,1 2,1 3,1"));
        // B1 lands on the open gate, which then closes and breaks it, counting one bird of colour
        // 0 as matched.
        play.Do("cell 2 1");
        Assert.True(play.Shows("row 1: .   gc1 .") && s_Player.birdsMatched[0] == 1);
    }

    [Fact]
    public void ALiftCarriesAPieceLandedOnItAndOneClickedTwiceOnIt()
    {
        // B2 landing on lift 1 is carried to the m1 cell at 3 1, and m1 moves to 1 1.
        var play = Move(Level("l1 B2 m1\nR  -  -\n"), 2, 1, 1, 1);
        Assert.True(play.Shows("row 1: m1  .   B2l1") && s_Player.moves == 1);
        // Clicking the lifted piece twice sends it back, and this counts as a second move.
        Move(play, 3, 1, 3, 1);
        Assert.True(play.Shows("row 1: B2l1 .   m1") && s_Player.moves == 2);
    }

    [Fact]
    public void ArrowPlatformsAreEnteredOnlyTheirWaySoPathsGoAround()
    {
        var play = Level("B1 > .\n.  < .\nR  - -\n").Do("cell 1 1", "over 3 1");
        Assert.True(play.Shows("path 1,1 2,1 3,1"));
        // B1 is moved to 3 1 and picked again. The way back cannot enter ">" from the east, so it
        // goes round through row 2 and enters "<" at 2 2 from its east side.
        play.Do("cell 3 1", "cell 3 1", "over 1 1");
        Assert.True(play.Shows("path 3,1 3,2 2,2 1,2 1,1"));
        // The path leaves the arrow back the way it came in, though another neighbour is as near.
        Assert.True(Level("B1 . -\n.  > -\nR  . -\n").Do("cell 1 1", "over 2 3").Shows("path 1,1 1,2 2,2 2,3"));
    }

    [Fact]
    public void ABoundBirdIsFreedWhenMatchedInTheLineNotBesideIt()
    {
        // B1 moved to 2 1 lines up with B1 and the bound BB1 in row 1. The bound bird is freed as
        // B1, and BB2, only beside the line, stays bound.
        var play = Move(Level("task BoundedBirds 0\nB1 . BB1\nB1 . BB2\nR  - -\n"), 1, 2, 2, 1);
        Assert.True(play.Shows("row 1: .   .   B1") && play.Shows("row 2: .   .   BB2") && play.Shows("text Game_GUI/task: 01"));
        Assert.Equal(1, s_Level.instance.GetBoundedBirdsCount(false));
    }

    [Fact]
    public void ABombMatchedBesideCrowsDrivesOffAFreeOneAndUnbindsABoundOne()
    {
        // The line B1 B1 X1 sets off the bomb, which drives off the free crow at 4 1 and turns the
        // bound crow CRB below into a free CR.
        var play = Move(Level("task Crows 0\nB1 . X1  CR\nB1 . CRB -\nR  - -   -\n"), 1, 2, 2, 1);
        Assert.True(play.Shows("row 1: .   .   .   .") && play.Shows("row 2: .   .   CR  -") && play.Shows("text Game_GUI/task: 01"));
        Assert.Equal(new[] { 1, 0 }, new[] { s_Level.instance.GetCrowsCount(false), s_Level.instance.GetBoundedBirdsCount(false) });
    }
}
