/*
 * Checks scoring, combo blocks, refresh tokens, game-over prompts, hammer, shop, ads, the daily
 * wheel and challenge replay. Each test seeds saved values through Start, drives the game with Do,
 * then checks StaticScript fields, PlayerPrefs, Host.Board and the active scene objects.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that those features rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// A pair placed after Singles in a With list overrides one of these keys, as block1 = 5 does
    /// in one test.
    /// </summary>
    static readonly (string, int)[] Singles = { ("first", 1), ("block1", 0), ("block2", 0), ("block3", 0) };

    static (string, int)[] Saved(string key, int value) => new[] { (key, value) };

    [Fact]
    public void Classic_ARowAndAColumnTogetherAreAComboThatLeavesAComboBlock()
    {
        // Row 0 is full except column 9, and column 9 is full except row 0, so the one drag into
        // (0, 9) completes both lines: score 40, with only a value-5 cell left there.
        Start(With(Blocks("", Line(0, 0, 8)), Blocks("", Enumerable.Range(1, 9).Select(r => (r, 9)).ToArray()), Singles));
        Do("tap Classic", "drag 0 0 9");
        Assert.Equal(40, StaticScript.scoreClassic);
        Assert.Equal("0000000005", Row(0));
        Assert.Equal(1, Filled());
        Assert.Contains(Engine.Objects(), g => g.name == "Combo2");
    }

    [Fact]
    public void Classic_AClearedComboBlockBlastsItsRowAndColumn()
    {
        // Row 0 lacks only (0, 8), and (0, 9) holds a value-5 cell of colour 2. An empty board
        // afterwards shows the blocks at rows 3 to 5 of column 9 went too, scoring 14.
        Start(With(Blocks("", Line(0, 0, 7)), Blocks("", (3, 9), (4, 9), (5, 9)), Saved("objArray09", 5), Saved("colorArray09", 2), Singles));
        Do("tap Classic", "drag 0 0 8");
        Assert.Equal(0, Filled());
        Assert.Equal(14, StaticScript.scoreClassic);
    }

    [Fact]
    public void Classic_AComboBlockWhereTwoClearedLinesCrossBlastsOnceAndPlayGoesOn()
    {
        // Range(0, 8) fills rows 0 to 7 of column 9, and the block1 pair after Singles replaces
        // its 0 with 5.
        Start(With(Blocks("", Line(9, 0, 7)), Blocks("", Enumerable.Range(0, 8).Select(r => (r, 9)).ToArray()), Saved("objArray99", 5), Saved("colorArray99", 2), Singles, Saved("block1", 5)));
        Do("tap Classic", "drag 0 8 8", "wait 3", "drag 1 0 0");
        // The drag made after the wait still lands, leaving a 1 at (0, 0).
        Assert.Equal(("1000000000", "0000000015", 44), (Row(0), Row(8), StaticScript.scoreClassic));
    }

    [Fact]
    public void Classic_WithOneCellOpenOnlyTheOneSquarePieceFitsAndTheGameGoesOn()
    {
        // Every cell except (9, 9), 99 in all.
        var open = Enumerable.Range(0, 10).SelectMany(r => Line(r, 0, 9)).Where(c => c != (9, 9)).ToArray();
        Start(With(Blocks("", open), Saved("countreset", 0), Saved("block1", 0), Saved("block2", 1), Saved("block3", 2)));
        Do("tap Classic");
        // Trailing digits are trimmed from each sprite name so only the prefix is compared per
        // tray slot.
        Assert.Equal(new[] { "Color", "Over", "Over" }, Enumerable.Range(0, 3).Select(i => Host.TrayPiece(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name.TrimEnd("0123456789".ToCharArray())));
        Assert.Null(Find("VideoOffer"));
        Assert.Null(Find("AskShop"));
    }

    [Fact]
    public void RefreshToken_AppearsOnABlockWhenTheScorePasses500()
    {
        // Clearing row 0 leaves only the block at (5, 5), which the assert expects to turn into
        // value 3.
        Start(With(Blocks("", Line(0, 0, 8)), Blocks("", (5, 5)), Saved("score", 495), Singles));
        Do("tap Classic", "drag 0 0 9");
        Assert.Equal(3, Host.Board[5][5]);
        Assert.Equal(2, PlayerPrefs.GetInt("countcreate"));
        // Board index (5, 5) pairs with the object named DefaultBlock6-6.
        Assert.Contains(Engine.Objects(), g => g.name == "Refresh(Clone)" && g.transform.parent.name == "DefaultBlock6-6");
    }

    [Fact]
    public void RefreshToken_DueWithNoPlainBlockLeftWaitsForTheNextMoveInBothModes()
    {
        Start(With(Blocks("", Line(9, 0, 8)), Saved("score", 495), Singles));
        // Wait returns false if the commands are still running after ten seconds, failing the test
        // instead of hanging it. Here row 9 clears and leaves the board empty.
        Assert.True(Task.Run(() => Do("tap Classic", "drag 0 9 9")).Wait(10000));
        Do("drag 1 0 0");
        Assert.Equal(3, Host.Board[0][0]);
        var square = Enumerable.Range(0, 4).SelectMany(r => Line(r, 0, 3)).Where(c => c != (3, 3)).ToArray();
        // The second Start keeps keys written by the first, since the prefs file is reset only in
        // the constructor.
        Start(With(Blocks("C", square), Saved("scoreC", 490), Saved("typetarget", 3), Saved("Cblock1", 0), Saved("Cblock2", 0)));
        Assert.True(Task.Run(() => Do("tap Challenge", "drag 0 3 3", "wait 3")).Wait(10000));
        Do("drag 1 0 0", "wait 1");
        Assert.Equal(3, Host.Board[0][0]);
    }

    [Fact]
    public void RefreshTokens_ClearedWithTheirRowAddOneEachUpToFive()
    {
        // These pairs come after Blocks, so (4, 0) and (4, 1) hold 3 instead of 1.
        Start(With(Blocks("", Line(4, 0, 8)), Saved("objArray40", 3), Saved("objArray41", 3), Saved("countreset", 4), Singles));
        Do("tap Classic", "drag 0 4 9");
        // From 4, two tokens would give 6; the count stops at 5.
        Assert.Equal((5, 5), (StaticScript.countChangeClassic, PlayerPrefs.GetInt("countreset")));
        Assert.Equal("5", Label("Refreshes"));
        Assert.NotNull(Find("Max"));
    }

    [Fact]
    public void Challenge_TwoTargetsInOneMoveShowTheComboAndLeaveAComboBlock()
    {
        // Rows 0 to 3 and columns 0 to 7, with (3, 3) and (3, 4) left open: 30 cells.
        var squares = Enumerable.Range(0, 4).SelectMany(r => Line(r, 0, 7)).Where(c => c != (3, 3) && c != (3, 4)).ToArray();
        Start(With(Blocks("C", squares), Saved("typetarget", 3), Saved("first", 1), Saved("Cblock1", 1), Saved("Cblock2", 0), Saved("Cblock3", 2)));
        Do("tap Challenge", "drag 0 3 3", "wait 3");
        Assert.Equal(34, StaticScript.scoreChallenge);
        Assert.Equal(1, Filled());
        // Either of the two filled cells may hold the value-5 block.
        Assert.True(Host.Board[3][3] == 5 || Host.Board[3][4] == 5);
        Assert.Contains(Engine.Objects(), g => g.name == "Combo2");
    }

    [Fact]
    public void GameOver_AfterTheWandWasUsedEndsTheGameAtOnce()
    {
        Start(With(FullBoard(""), Saved("countreset", 0), Saved("deadvideo", 1), Saved("usewand", 1), Saved("wand", 3)));
        Do("tap Classic", "wait 4");
        Assert.NotNull(Find("GameOver"));
        Assert.Null(Find("WandOffer"));
    }

    [Fact]
    public void GameOver_EveryThirdOneAsksForARating()
    {
        Start(With(FullBoard("C"), Saved("countresetC", 0), Saved("deadvideoC", 1), Saved("first", 1), Saved("scoreC", 9), Saved("countreset", 1)));
        // Set after Start so it is in place before the game-over path runs.
        StaticScript.countRate = 2;
        Do("tap Challenge", "tap AskShopClose", "wait 4");
        // countresetC goes from 0 to 3 and scoreC to 0, while the Classic countreset stays at 1.
        Assert.Equal((3, 0, 1), (PlayerPrefs.GetInt("countresetC"), PlayerPrefs.GetInt("scoreC"), PlayerPrefs.GetInt("countreset")));
        Assert.NotNull(Find("Rate"));
        Assert.Null(Find("GameOver"));
        Do("tap RateNo");
        Assert.NotNull(Find("GameOver"));
    }

    [Fact]
    public void GameOver_TheDeadVideoGivesARefreshAndPlayGoesOn()
    {
        Start(With(FullBoard(""), Saved("countreset", 0)));
        Do("tap Classic", "tap WatchVideo", "tap VideoResultClose", "wait 4");
        Assert.Equal(1, StaticScript.countChangeClassic);
        Assert.Null(Find("GameOver"));
        Do("tap Change");
        // Tapping Change spends the refresh the video gave.
        Assert.Equal(0, StaticScript.countChangeClassic);
    }

    [Fact]
    public void Hammer_ArmedWhenTheGameIsLeftIsNotSpentInTheNextGame()
    {
        Start(("first", 1), ("hammer", 1));
        // The hammer is armed, the game is left through Home, and the new game taps cell (0, 0);
        // the count still reads 1.
        Do("tap Classic", "tap Hammer", "tap Pause", "tap Home", "tap Classic", "cell 0 0");
        Assert.Equal(1, StaticScript.countHammer);
    }

    [Fact]
    public void Shop_ClosedFromTheGameOverPromptEndsTheGameOnlyOnce()
    {
        Start(With(FullBoard(""), Saved("countreset", 0), Saved("deadvideo", 1)));
        Do("tap Classic", "tap AskShopYes", "tap ShopClose", "wait 4");
        Assert.NotNull(Find("GameOver"));
        // After OverReplay, closing the shop opened from the hammer prompt must not end the new
        // game, which keeps all three tray pieces.
        Do("tap OverReplay", "tap Hammer", "tap AskHammerYes", "tap ShopClose", "wait 4");
        Assert.Null(Find("GameOver"));
        Assert.Equal(3, Tray().Count(t => t != null));
    }

    [Fact]
    public void Shop_APaidPackGrantsItsHammersAndWands()
    {
        Start();
        // Set after Start, replacing the unpaid answer the constructor gives.
        Billing.Store.AnswerPaidForTest(true);
        Do("tap Shop", "tap Buy1", "tap Buy4", "tap ShopClose");
        // Buy1 and Buy4 together give 15 hammers and 8 wands, matching in both StaticScript and
        // PlayerPrefs.
        Assert.Equal((15, 8, 15, 8), (StaticScript.countHammer, StaticScript.countWand, PlayerPrefs.GetInt("hammer"), PlayerPrefs.GetInt("wand")));
        Assert.Equal(("15", "8"), (Label("Hammers"), Label("Wands")));
    }

    [Fact]
    public void Interstitials_NeverShowOnceAdsAreRemoved()
    {
        Start(Saved("noads", 1));
        // These commands cover leaving, restarting and returning; the base constructor sends all
        // console output they produce to output.
        Do("tap Classic", "tap Pause", "tap Home", "tap Classic", "tap Pause", "tap Replay", "tap Pause", "tap Home", "leave", "back");
        Assert.DoesNotContain("[ad]", output.ToString());
    }

    [Fact]
    public void DailyWheel_StaysHiddenWhenTheTimeServiceIsUnreachable()
    {
        // Set before Start, whose Save writes it out; the constructor's proxy makes the time
        // request fail.
        PlayerPrefs.SetString("dailytime", "1/1/2020");
        Start(Saved("opened", 1));
        Assert.False(StaticScript.firstOpen);
        Assert.Null(Find("LoadDailyGift"));
        Assert.Null(Find("DailyGift"));
    }

    [Fact]
    public void ChallengeReplay_DrawsAnotherTargetFromTheReplayList()
    {
        Start(With(Saved("typetarget", 5), Saved("first", 1), Saved("counttarget", 4)));
        Do("tap Challenge", "tap Pause", "tap Replay");
        // 5 is not in this list, so the replay has to change the target.
        Assert.Contains(StaticScript.typeTarget, new[] { 0, 1, 4, 6, 7, 18 });
        Assert.Equal(0, PlayerPrefs.GetInt("counttarget"));
        Assert.Equal("Target" + StaticScript.typeTarget, Find("Target").GetComponent<Image>().sprite.name);
    }
}
