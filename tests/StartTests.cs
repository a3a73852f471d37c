// One test a job of the start: the game as the scene joins it, played by typed commands.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test launches the game through Play, which resets the scripts' static fields and gives the
/// test its own data folder, then types commands and checks what comes back: the status line, saved
/// PlayerPrefs, GameManager statics and printed lines. The status line gives the stage, the facing
/// angle, the camera position, the walls still standing and the panels shown. Start(stage, level)
/// saves progress only for a stage above 0, while Launch starts again and keeps whatever earlier
/// steps saved. Turn plays one frame at a time to find where a moving item reverses.
/// </summary>
public class StartTests : Play
{
    [Fact]
    public void FirstStartFadesTheSplashShowsOneBannerAndALaterStartResumesTheSavedStage()
    {
        Assert.Equal("stage 0 | facing 0 | at (0.00, 1.50, 0.00) | walls 1 4 7 10 | shown:", Start());
        Do("wait 100");
        // Printed counts lines that begin with the text, so one banner must appear after the
        // splash and another 100 frames, not one per frame.
        Assert.Equal(1, Printed("[ads] banner shown"));

        Do("key n");
        // After key n the saved StageNum is 1, so Launch, which resets the statics but not the
        // saved data, resumes at stage 1 with the menu shown.
        Assert.Equal(1, PlayerPrefs.GetInt("StageNum", 0));
        Assert.Equal("stage 1 | facing 0 | at (0.00, 1.50, 0.00) | walls 1 4 7 10 | shown: menu", Launch());
    }

    [Fact]
    public void KeysAndSwipesTurnTheViewAndAFinishedTurnReadiesTheExit()
    {
        Start();
        Assert.False(GameManager.ExitActive);
        Assert.Contains("facing 270", Do("key a"));
        Assert.True(GameManager.ExitActive);
        Assert.Contains("facing 0", Do("key d"));
        Assert.Contains("facing 180", Do("key s"));
        // Sideways swipes of 100 pixels turn a quarter each way. An upward swipe turns nothing but
        // clears ExitActive, a 40 pixel sideways swipe turns nothing, and a downward one faces 0
        // again and readies the exit.
        Assert.Contains("facing 90", Do("swipe 100 0"));
        Assert.Contains("facing 180", Do("swipe -100 0"));
        Assert.Contains("facing 180", Do("swipe 0 100"));
        Assert.False(GameManager.ExitActive);
        Assert.Contains("facing 180", Do("swipe 40 0"));
        Assert.Contains("facing 0", Do("swipe 0 -100"));
        Assert.True(GameManager.ExitActive);
        // A downward swipe while walking out turns nothing, and the next stage still loads.
        Do("key s", "click Wall7", "click Exit7");
        Assert.Contains("stage 1 | facing 180 | at (0.00, 1.50, 0.00)", Do("swipe 0 -100", "wait 150"));
    }

    // Stage 0 is left through the wall that a tap breaks, stage 1 by breaking the pair that is not
    // lit, and stage 2 by breaking what the hint leaves of each colour (its winning path).
    [Fact]
    public void TapsOpenAWallAndLeavingThroughItLoadsAndSavesTheNextStageWithAnInterstitialEveryThirdClear()
    {
        Start();
        Assert.Contains("facing 180 | at (0.00, 1.50, 0.00) | walls 1 4 7 10 |", Do("key s"));
        // Breaking Wall7 drops 7 from the list of standing walls.
        Assert.Contains("walls 1 4 10 |", Do("click Wall7"));
        Assert.Contains("stage 1 | facing 180 | at (0.00, 1.50, 0.00) | walls 1 4 7 10 | shown: menu", Do("click Exit7", "wait 150"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageNum", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("StageLevel", 0));

        Do("key s");
        foreach (var item in new[] { "1_0", "1_1", "1_2", "1_3" })
            if (Emission(item).r != 0.9f) Do("click " + item);
        Assert.False(Stands("Wall7"));
        Do("key s", "click Exit7", "wait 150");

        Assert.Equal(2, GameManager.StageNum);
        // After two clears no interstitial has been printed, and the third clear prints the first.
        Assert.Equal(0, Printed("[ads] interstitial"));
        int left = GameManager.StageLock;
        Do("key s");
        // Each digit of StageLock sets how many of a group of three items to break: 3 minus the
        // digit. For StageLock 120 that is items 7 and 8, then 10, then 13, 14 and 15.
        foreach (var (first, digit) in new[] { (7, left / 100), (10, left / 10 % 10), (13, left % 10) })
            for (int i = first; i < first + 3 - digit; i++)
            {
                Assert.True(Stands("Wall7"));
                Do("click 2_" + i);
            }
        Assert.False(Stands("Wall7"));
        Do("key s", "click Exit7", "wait 150");
        Assert.Equal(3, PlayerPrefs.GetInt("StageLevel", 0));
        Assert.Equal(1, Printed("[ads] interstitial"));
    }

    [Fact]
    public void TheMenuOpensAndClosesCountsTowardAnInterstitialAndShowsTheStage13Target()
    {
        Start(1, 13);
        Assert.EndsWith("shown: menu stages links", Do("key m"));
        Assert.EndsWith("shown: menu", Do("button MenuBtn"));
        Do("key m", "key m");
        // These openings and closings print no interstitial yet, and the next open and close
        // prints the first.
        Assert.Equal(0, Printed("[ads] interstitial"));
        Do("key m", "button MenuBtn");
        Assert.Equal(1, Printed("[ads] interstitial"));

        Select(13);
        // 13_0 is drawn only while the menu is open.
        Assert.False(Item("13_0").GetComponent<Renderer>().enabled);
        Do("key m");
        Assert.True(Item("13_0").GetComponent<Renderer>().enabled);
        Do("button MenuBtn");
        Assert.False(Item("13_0").GetComponent<Renderer>().enabled);
        Assert.Equal(0, GoogleMobileAdsScript.InterstitialNum);
    }

    [Fact]
    public void ALockedStageButtonDoesNothingAndAnUnlockedOneLoadsItsStage()
    {
        Start(5, 5);
        Do("key m");
        // With StageLevel 5, StageBtn6 does not act as a button and the stage stays 5; StageBtn3
        // loads stage 3, which saves StageNum but leaves StageLevel at 5.
        Assert.StartsWith("StageBtn6 is not a button", Do("button StageBtn6"));
        Assert.Contains("stage 5 |", Do("wait 60"));
        Assert.StartsWith("stage 3 | facing 0 | at (0.00, 1.50, 0.00) | walls 1 4 7 10 | shown: menu", Do("button StageBtn3", "wait 60"));
        Assert.Equal(3, PlayerPrefs.GetInt("StageNum", 0));
        Assert.Equal(5, PlayerPrefs.GetInt("StageLevel", 0));
    }

    [Fact]
    public void TenTapsOn0_2EraseTheProgress()
    {
        PlayerPrefs.SetInt("StageLevel", 6);
        Launch();
        Do("key d");
        for (int i = 0; i < 9; i++) Do("click 0_2");
        Assert.Equal(6, GameManager.StageLevel);
        Assert.EndsWith("shown: menu", Do("wait 1"));
        Assert.EndsWith("shown:", Do("click 0_2"));
        Assert.Equal(0, GameManager.StageLevel);
        // Reading with a default of 1 shows that StageLevel is saved as 0 rather than deleted.
        Assert.Equal(0, PlayerPrefs.GetInt("StageLevel", 1));
        Assert.False(Stands("0_1") || Stands("0_2"));
    }

    [Fact]
    public void TheShareButtonSharesACapturedImageAndAStoreButtonOpensTheStore()
    {
        Start();
        Do("key m", "button ShareBtn");
        Assert.Equal(1, Printed("[share]"));
        Assert.Contains(Data + "/image.png (image exists)", Output);
        Assert.True(File.Exists(Path.Combine(Data, "image.png")));
        Do("button AppER2");
        Assert.Equal(1, Printed("[open] https://play.google.com/store/apps/developer?id="));
    }

    [Fact]
    public void MovingObjectsTurnAtTheirBoundsAndTheWormsLegsSwing()
    {
        Start(17);
        // Each mover must reverse near its bound, read as an absolute x.
        Assert.InRange(System.Math.Abs(Turn("17_0")), 15f, 15.11f);
        Start(18);
        Assert.InRange(System.Math.Abs(Turn("18_1")), 1.2f, 1.221f);
        Start(3);
        Assert.InRange(System.Math.Abs(Turn("3_1")), 0.69f, 0.701f);

        Start(21);
        var legs = new[] { Item("LegA").transform, Item("LegB").transform };
        for (int i = 0; i < 4; i++)
        {
            Assert.InRange(legs[0].localEulerAngles.z, 13f, 77f);
            // The range 283 to 347 is -77 to -13 degrees, wrapped by localEulerAngles into 0 to
            // 360.
            Assert.InRange(legs[1].localEulerAngles.z, 283f, 347f);
            float a = legs[0].localEulerAngles.z, b = legs[1].localEulerAngles.z;
            Do("wait 50");
            Assert.True(a != legs[0].localEulerAngles.z || b != legs[1].localEulerAngles.z);
        }
    }

    /// <summary>Plays frame by frame until the item's x turns back, and gives the x where it turned.</summary>
    float Turn(string name)
    {
        float last = Item(name).transform.localPosition.x, step = 0f;
        for (int i = 0; i < 700; i++)
        {
            Do("wait 1");
            float x = Item(name).transform.localPosition.x;
            // The first frame whose move has the opposite sign to the one before returns the x
            // before it. For x of 14.9, 15.0 and then 14.95 it gives 15.0.
            if (step != 0f && System.Math.Sign(x - last) != System.Math.Sign(step)) return last;
            step = x - last;
            last = x;
        }
        // No turn within 700 frames gives NaN, which fails any InRange check.
        return float.NaN;
    }
}
