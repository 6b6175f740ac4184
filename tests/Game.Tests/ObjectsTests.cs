using System;
using System.Linq;
using Xunit;

// Jobs 10-12: the board objects and platforms of the level grid, placed through the host.
public class ObjectsTests
{
    const string Board = "mission Boss 2\neggs 0\nB1 BB2 E3 EB4 X1 C1\nCR CRB ECR W WB K1\nN1 A R L ~ F\nFE D S M O G10\n> g3 B2l1 m1 b b\nn w gc2 . - v\n";

    static string[] Words(string line) => line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

    [Fact]
    public void EveryPieceAndPlatformKindPlacedOnTheBoardIsShownAsPlaced()
    {
        var play = new Play().Do("type Anna", "click EnterName/Ok");
        LevelScene.Grid = Board;
        play.Do("level 0", "click");
        var placed = Board.Split('\n').Skip(2).Where(r => r.Length > 0).Select(r => string.Join(" ", Words(r)));
        var shown = play.Screen.Where(l => l.StartsWith("row ")).Select(l => string.Join(" ", Words(l).Skip(2)));
        Assert.Equal(placed, shown);
        Assert.True(play.Shows("text Game_GUI/mission: 02") && s_Game.instance.lifts.Length == 1 && s_Game.instance.bossInstance != null);
    }
}
