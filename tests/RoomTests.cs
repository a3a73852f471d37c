// The rules of the rooms, stages 0 to 24: each room's winning path, with the branch beside it that
// must not open it. Stages 0 to 2 are won in StartTests, on the way from stage 0 to stage 3.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoomTests : Play
{
    /// <summary>
    /// The branch leaves the wall standing. The winning path leaves it standing until its last
    /// step, and then the wall is gone.
    /// </summary>
    [Theory]
    // In order, where a wrong step starts again.
    [InlineData(11, "Wall7", "click 11_0,click 11_1,click 11_2,click 11_3", "click 11_0,click 11_1,click 11_2,click 11_0,click 11_3")]
    [InlineData(23, "Wall1", "key d,click 23_1,click 23_2,click 23_3,click 23_4,click 23_5,click 23_6,click 23_7,click 23_8,click 23_9",
        "key d,click 23_1,click 23_2,click 23_4,click 23_3,click 23_4,click 23_5,click 23_6,click 23_7,click 23_8,click 23_9")]
    [InlineData(15, "Wall7", "click 15_4,swipe 100 0,swipe -100 0,swipe -100 0,swipe -100 0,swipe -100 0,swipe 100 0,swipe -100 0,swipe 100 0,swipe 100 0,swipe -100 0",
        "swipe 100 0,swipe -100 0,swipe -100 0,swipe -100 0,swipe -100 0,swipe 100 0,swipe -100 0,swipe 100 0,swipe 100 0,swipe -100 0")]
    // Counts kept as digits: 2222 to 121.
    [InlineData(6, "Wall1", "click 6_1,click 6_2,click 6_3,click 6_7", "click 6_1,click 6_2,click 6_3,click 6_7,click 6_5")]
    // Several hits on one target, the target moving between them.
    [InlineData(4, "Wall10", "key a,click Wall10,click Wall10,click Wall10,click Wall10,click Wall10", "click Wall1,click Wall1,click Wall1,click Wall1,click Wall1")]
    [InlineData(9, "Wall10", "click 9_0,key s,click 9_0,key a,click 9_0", "key a,click Wall10,click Wall10,click Wall10")]
    [InlineData(13, "Wall7", "key s,key m,click 13_0,key m,click 13_0,key d,click 13_0,key s,click 13_0", "key s,key m,click 13_0,click 13_0,click 13_0")]
    [InlineData(19, "Wall4", "click 19_0,click 19_0,click 19_0", "key a,click 19_1,key a,click 19_2")]
    // Sizes and places.
    [InlineData(5, "Wall1", "key d,click 5_4,click 5_5", "key d,click 5_5,click 5_4")]
    [InlineData(7, "Wall1", "key a,click 7_0,key a,key d,click 7_0", "key d,key d,key d,click 7_0")]
    [InlineData(8, "Wall1", "key d,click 8_3,click 8_4,click 8_5,click 8_5", "key d,click 8_3,click 8_4,click 8_5,click 8_5,click 8_3")]
    [InlineData(10, "Wall10", "key d,click 10_0,click 10_1,click 10_2,click 10_2", "key d,click 10_0,click 10_1,click 10_2,click 10_2,click 10_1")]
    [InlineData(12, "Wall4", "click 12_2,click 12_2,click 12_2,click 12_3,click 12_3", "click 12_2,click 12_2,click 12_2,click 12_3,click 12_3,click 12_3")]
    // Keys and contacts.
    [InlineData(17, "Wall10", "contact 17_1 17_0", "contact 17_1 Floor,contact 17_0 Floor")]
    [InlineData(18, "Wall1", "contact 18_0 18_4,click 18_1,key d,click 18_2,key s,click 18_3", "click 18_1,key d,click 18_2,key s,click 18_3")]
    [InlineData(21, "Wall10", "contact 21_1 Wall4", "contact 21_1 Floor")]
    public void ARoomOpensByItsRuleAndNotByTheBranchBesideIt(int stage, string wall, string win, string branch)
    {
        Start(stage);
        Do(branch);
        Assert.True(Stands(wall));

        Start(stage);
        Opens(wall, win);
    }

    /// <summary>The wall stands before each step of the path, and is gone after the last.</summary>
    void Opens(string wall, string path)
    {
        foreach (var step in path.Split(','))
        {
            Assert.True(Stands(wall), step);
            Do(step);
        }
        Assert.False(Stands(wall));
    }

    [Fact]
    public void Stage1BreaksOnlyForThePairThatIsNotLit()
    {
        Start(1);
        var lit = new List<string>();
        var unlit = new List<string>();
        foreach (var item in new[] { "1_0", "1_1", "1_2", "1_3" })
            (Emission(item).r == 0.9f ? lit : unlit).Add(item);
        Assert.Equal(2, unlit.Count);
        Do("click " + unlit[0], "click " + lit[0], "click " + unlit[1]);
        Assert.True(Stands("Wall7"));
    }

    [Fact]
    public void Stage3OpensForTheTargetThatStageLockNamesAlone()
    {
        Start(3);
        bool units = GameManager.StageLock == 1;
        Assert.False(Stands(units ? "3_7" : "3_6"));
        Do(units ? "click 3_1" : "click 3_3", units ? "click 3_3" : "click 3_1");
        Assert.True(Stands("Wall7"));

        Start(3);
        Do(GameManager.StageLock == 1 ? "click 3_3" : "click 3_1");
        Assert.False(Stands("Wall7"));
    }

    [Fact]
    public void Stage14ReleasesItsKeyOnTheFifthBreakAndOpensWhileBothPiecesAreInTheirWindows()
    {
        Start(14);
        Do("key d,click 14_8,click 14_0,click 14_3,click 14_4,click 14_5");
        Assert.False(Item("14_10").GetComponent<Rigidbody>().useGravity);

        Start(14);
        Do("key d,click 14_0,click 14_3,click 14_4,click 14_5");
        Assert.False(Item("14_10").GetComponent<Rigidbody>().useGravity);
        Do("click 14_6");
        Assert.True(Item("14_10").GetComponent<Rigidbody>().useGravity);
        Do("contact 14_9 14_10");
        Assert.True(GameManager.LastStageKey14);
        Assert.False(Stands("14_10"));

        // Stands in for physics: 14_7 falls below its window.
        Item("14_7").transform.localPosition = new Vector3(-0.2f, 0.5f, 1.3f);
        Do("key a,click 14_1");
        Item("14_7").transform.localPosition = new Vector3(-0.2f, 0.95f, 1.3f);
        Opens("Wall7", "click 14_2");
    }

    [Fact]
    public void Stage16HandsTheTappedColourToTheHiddenOneAndHidesTheTappedOne()
    {
        Start(16);
        Color grey = Emission("16_0"), gold = Emission("16_3");
        Do("click 16_0");
        Assert.Equal(grey, Emission("16_7"));
        Assert.True(Item("16_7").GetComponent<Renderer>().enabled);
        Assert.False(Item("16_0").GetComponent<Renderer>().enabled || Item("16_0").GetComponent<BoxCollider>().enabled);
        Do("click 16_3");
        Assert.Equal(gold, Emission("16_0"));
        Opens("Wall10", "click 16_5,click 16_6");
        Do("click 16_1,click 16_2");
        Assert.True(Stands("Wall10"));
    }

    [Fact]
    public void Stage20ShrinksEachPlatformOnceAndCountsTheContactsOnlyInOrder()
    {
        Start(20);
        Do("click 20_0,click 20_0");
        Assert.Equal(new Vector3(0.1f, 0.2f, 0.1f), Item("20_0").transform.localScale);
        Do("contact 20_1 20_5,contact 20_0 20_4,contact 20_3 20_7,contact 20_2 20_6");
        Opens("Wall1", "contact 20_1 20_5,contact 20_2 20_6,contact 20_3 20_7");
    }

    [Fact]
    public void Stage22BreaksEachItemOnItsThirdTapAndNotOnceItHasLit()
    {
        Start(22);
        Do("contact 22_1 Floor,click 22_1,click 22_1,click 22_1");
        Assert.True(Stands("22_1"));
        Assert.Equal(0f, Item("22_1").transform.localEulerAngles.y);

        Start(22);
        const string round = "click 22_0,click 22_1,click 22_2,click 22_3,click 22_4,click 22_5";
        Do(round);
        Assert.Equal(6f, Item("22_6").GetComponent<Rigidbody>().velocity.y);
        Opens("Wall1", round + "," + round);
        Assert.False(Stands("22_0"));
    }

    // The contacts job: each stage key is taken by a contact in its room, and only its stage 24 item
    // then breaks; with all four the way out opens, and the link panel shows outside.
    [Fact]
    public void StageKeysTakenByContactsLetTheirStage24ItemsBreakAndOpenTheWayOut()
    {
        Start(14);
        Do("contact 14_9 14_10,contact 1_0 1_4");
        Assert.False(GameManager.LastStageKey1); // a key contact typed in another room takes no key
        Select(18);
        Do("contact 18_0 18_5");
        Assert.False(Stands("18_5"));
        Select(22);
        Do("contact 22_6 22_0");
        Select(24);
        Do("click 24_0,click 24_1,click 24_2,click 24_3");
        Assert.True(Stands("24_0") && Stands("Wall1"));
        Assert.False(Stands("24_1") || Stands("24_2") || Stands("24_3"));

        Select(1);
        Do("contact 1_0 1_4");
        Assert.False(Stands("1_4"));
        Select(24);
        Opens("Wall1", "click 24_0,click 24_1,click 24_2,click 24_3");
        Assert.False(Stands("OutWall0"));
        Assert.EndsWith("shown: links", Do("click Exit1,wait 400"));
    }
}
