/*
 * Drives the game the way a player at the console would, through Program.Do, and then checks the
 * scene name, the cells' BombeEvents fields, their sprite names and the flag label. Play fills the
 * three menu fields and clicks Play. Click sends left clicks in the order given. Right clicks go
 * straight through Program.Do. The static constructor runs once, before any instance is made, so
 * it can capture a Replay pressed from a WIN scene before any round has been played.
 */
using System.Linq;
using Assets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests stay in this one class, which xunit runs one test at a
// time, each from a fresh "Main Menu".
public class JobTests
{
    // Replay pressed before any round has ended: the first thing the tests do.
    static readonly BombeEvents[] ReplayedFirst;

    static JobTests()
    {
        Program.Start();
        // The load only takes effect at the end of a frame, so the Host.Frame after it is what
        // brings in the WIN scene and its Replay button.
        SceneManager.LoadScene("WIN");
        Host.Frame();
        Click("Replay");
        ReplayedFirst = Cells();
    }

    /// <summary>
    /// A new instance is made for each test, so every test starts from the menu that Layout fills
    /// with 15, 10 and 15.
    /// </summary>
    public JobTests() => Program.Start();

    static string Scene => SceneManager.GetActiveScene().name;

    static string Label => GameObject.Find("current bombe").GetComponent<Text>().text;

    static BombeEvents Cell(string name) => GameObject.Find(name)?.GetComponent<BombeEvents>();

    static string Sprite(string name) => Cell(name).GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// Probes every x/y name with both coordinates from 0 to 29 and keeps the ones it finds, so
    /// only cells inside that range are ever returned.
    /// </summary>
    static BombeEvents[] Cells() =>
        Enumerable.Range(0, 30).SelectMany(x => Enumerable.Range(0, 30).Select(y => Cell(x + "/" + y))).Where(c => c != null).ToArray();

    // Plays a board from the menu; with mines given, they replace the random ones.
    static void Play(int width, int height, int mines, params string[] at)
    {
        Program.Do("Board Width=" + width);
        Program.Do("Board Heigth=" + height);
        Program.Do("Bombe Amount=" + mines);
        Program.Do("click Play");
        if (at.Length > 0)
        {
            foreach (BombeEvents cell in Cells())
            {
                // Runs after the click's frames have built the board, and sets bombed on every
                // cell, so any cell not listed becomes safe.
                cell.bombed = at.Contains(cell.name);
            }
        }
    }

    static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Program.Do("click " + name);
        }
    }

    [Fact]
    public void PlayBuildsTheTypedBoard()
    {
        Play(7, 5, 9);
        Assert.Equal("GAME", Scene);
        Assert.Equal(35, Cells().Length);
        // 6/4 is the top right cell of a 7 by 5 board, counting from 0.
        Assert.NotNull(Cell("6/4"));
        Assert.Equal(9, Cells().Count(c => c.bombed));
        Assert.Equal("9 Flag remaining", Label);
        Assert.Null(GameObject.Find("Play"));
    }

    [Fact]
    public void MoreMinesThanCellsMakesEveryCellAMine()
    {
        // Nine mines are asked for on four cells; the test expects both the mine count and the
        // label to stop at 4.
        Play(2, 2, 9);
        Assert.All(Cells(), c => Assert.True(c.bombed));
        Assert.Equal("4 Flag remaining", Label);
    }

    [Fact]
    public void RevealShowsCountsFloodFillsAndLosesOnAMine()
    {
        Play(5, 3, 2, "0/0", "0/2");
        Click("1/0");
        Assert.Equal("1", Sprite("1/0"));
        // 4/1 touches no mine, so the flood covers columns 2 to 4 and stops at the numbered column
        // 1. Cell 1/1 borders both mines and shows 2, while 0/1 can only be reached through column
        // 1 and stays hidden.
        Click("4/1");
        Assert.Equal("0", Sprite("3/1"));
        Assert.Equal("2", Sprite("1/1"));
        Assert.False(Cell("0/1").check);
        Assert.Equal("GAME", Scene);
        Click("0/0");
        Assert.Equal("LOOSE", Scene);
    }

    [Fact]
    public void RightClickFlagsAndUnflags()
    {
        Play(5, 3, 2, "0/0", "0/2");
        Program.Do("right 4/1");
        Assert.Equal("Flag", Sprite("4/1"));
        Assert.Equal("1 Flag remaining", Label);
        Program.Do("right 4/1");
        Assert.Equal("Hidder", Sprite("4/1"));
        Assert.Equal("2 Flag remaining", Label);
    }

    [Fact]
    public void FlagsBlockLeftClicksAndRevealedCellsTakeNoFlag()
    {
        Play(5, 3, 2, "0/0", "0/2");
        Program.Do("right 0/0");
        // The flagged mine ignores its left click, so the round goes on and only 1/0 is revealed.
        Click("0/0", "1/0");
        Assert.Equal("GAME", Scene);
        Assert.Equal("Flag", Sprite("0/0"));
        // A right click on a revealed cell changes neither its number nor the flag count.
        Program.Do("right 1/0");
        Assert.Equal("1", Sprite("1/0"));
        Assert.Equal("1 Flag remaining", Label);
    }

    [Fact]
    public void FloodFillGivesBackTheFlagsItReveals()
    {
        Play(5, 3, 2, "0/0", "0/2");
        // The flagged cell sits inside the flood that starts at 4/1.
        Program.Do("right 3/1");
        Click("4/1");
        Assert.True(Cell("3/1").check);
        Assert.Equal("2 Flag remaining", Label);
    }

    [Fact]
    public void RevealingEverySafeCellWinsAndSavesTheRound()
    {
        Play(4, 3, 1, "0/0");
        // Every cell except the three around the mine at 0/0 shows zero, so the flood from the far
        // corner reveals all 11 safe cells at once.
        Click("3/2");
        Assert.Equal("WIN", Scene);
        Assert.Equal((4, 3, 1), (Static.boardwidth, Static.boardheight, Static.bombeAmount));
    }

    [Fact]
    public void RevealingAZeroCellLastWins()
    {
        Play(3, 3, 2, "2/1", "1/2");
        Click("1/0", "0/1", "1/1", "2/0", "0/2", "2/2");
        Assert.Equal("GAME", Scene);
        // 0/0 touches neither mine, so the last safe cell is a zero cell.
        Click("0/0");
        Assert.Equal("WIN", Scene);
    }

    [Fact]
    public void FlaggingEveryMineWinsUnlessASafeCellIsFlagged()
    {
        Play(4, 3, 2, "0/0", "3/2");
        foreach (string name in new[] { "1/1", "0/0", "3/2" })
        {
            Program.Do("right " + name);
        }
        Assert.Equal("GAME", Scene);
        // Both mines were flagged along with the safe 1/1; the win only comes once that safe
        // cell's flag is taken off.
        Program.Do("right 1/1");
        Assert.Equal("WIN", Scene);
    }

    [Fact]
    public void ReplayBuildsTheLastRoundsBoard()
    {
        Play(5, 4, 2, "0/0", "1/0");
        // Clicking the mine at 0/0 ends the round, and Replay is clicked in the scene that
        // follows.
        Click("0/0", "Replay");
        Assert.Equal("GAME", Scene);
        Assert.Equal(20, Cells().Length);
        Assert.NotNull(Cell("4/3"));
        Assert.Equal(2, Cells().Count(c => c.bombed));
    }

    [Fact]
    public void ReplayBeforeAnyRoundUsesTheDefaults()
    {
        // The defaults give a 15 by 10 board, which is 150 cells with 14/9 as its last corner.
        Assert.Equal(150, ReplayedFirst.Length);
        Assert.Contains(ReplayedFirst, c => c.name == "14/9");
        Assert.Equal(15, ReplayedFirst.Count(c => c.bombed));
    }

    [Fact]
    public void MenuReturnsToTheMainMenu()
    {
        Play(3, 3, 9);
        // All nine cells are mines, so the first click loses. The field then shows the scene's
        // default of 15, not the 3 that was typed.
        Click("0/0", "Menu");
        Assert.Equal("Main Menu", Scene);
        Assert.Equal("15", GameObject.Find("Board Width").GetComponent<InputField>().text);
    }

    [Fact]
    public void ExitQuits()
    {
        // Start never clears this static flag, so it is reset here before the click.
        Application.quitRequested = false;
        Click("Exit");
        Assert.True(Application.quitRequested);
    }
}
