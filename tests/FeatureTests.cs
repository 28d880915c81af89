/*
 * xUnit tests that each seed saved key/value pairs through Start, drive the game with scripted Do
 * steps ("tap", "drag", "wait", "cell", "leave", "back"), and then check StaticScript fields,
 * PlayerPrefs, labels, scene objects and printed output. Several tests read state before and after
 * a step, so the order of the steps inside a test matters. Start is called again where a test
 * needs a fresh seed, and Host.Start is called where it needs a second launch on the same saved
 * data.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each thing the game does, played as the example plays it.</summary>
public class FeatureTests : GameTest
{
    /// <summary>
    /// A saved "first" of 1 makes isFirstPlayer false. Tests that add it skip the Challenge
    /// tutorial, which Tutorial_GuidesTheFirstChallengeGame gets by seeding nothing.
    /// </summary>
    static readonly (string, int)[] NoTutorial = { ("first", 1) };

    [Fact]
    public void Start_LoadsSavedDataAndEndsLoading()
    {
        Start(("sound", 1), ("hammer", 4), ("wand", 2), ("countreset", 1), ("countresetC", 5), ("score", 120), ("scoreC", 30),
            ("highscore", 500), ("highscoreC", 60), ("typetarget", 9), ("first", 1), ("video", 2), ("videoC", 1), ("deadvideoC", 1));
        // Each saved int lands in its field; for example, countreset goes to countChangeClassic
        // and highscoreC goes to bestChallenge.
        Assert.Equal((1, 4, 2, 1, 5, 120, 30, 500, 60, 9), (StaticScript.sound, StaticScript.countHammer, StaticScript.countWand,
            StaticScript.countChangeClassic, StaticScript.countChangeChallenge, StaticScript.scoreClassic, StaticScript.scoreChallenge,
            StaticScript.bestClassic, StaticScript.bestChallenge, StaticScript.typeTarget));
        Assert.Equal((false, true, true, true, false, false, true), (StaticScript.isFirstPlayer, StaticScript.isEnableVideo10, StaticScript.isEnableVideo32,
            StaticScript.isEnableVideo32C, StaticScript.isEnableVideo10C, StaticScript.isEnableDeadVideo, StaticScript.isEnableDeadVideoC));
        // Sound saved as 1 shows the off sprite, so 1 means muted; the Sound test agrees, since
        // muting saves 1 and stops the music.
        Assert.Equal("SoundOff", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.True(StaticScript.isEndLoading);
        Assert.Null(Find("Loading"));
        Assert.Equal(("4", "2"), (Label("Hammers"), Label("Wands")));
    }

    [Fact]
    public void DailyWheel_OncePerDayAndNotOnTheFirstLaunch()
    {
        // Port 0 lets the system choose a free port, and the proxy then sends the game's HTTP time
        // requests to this local server.
        TcpListener server = TimeServer.Start(0);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        // A launch with no saved data counts as the first launch, so no wheel appears.
        Start();
        Assert.Null(Find("DailyGift"));
        Host.Start();
        Assert.NotNull(Find("Spin"));
        Do("tap Spin", "wait 8");
        Assert.Null(Find("DailyGift"));
        // The three counts total 3 before the spin, so the difference is what the wheel gave: one
        // to three items.
        int won = StaticScript.countHammer + StaticScript.countWand + StaticScript.countChangeClassic - 3;
        Assert.InRange(won, 1, 3);
        Assert.Equal(StaticScript.countHammer.ToString(), Label("Hammers"));
        Assert.Equal(StaticScript.countWand, PlayerPrefs.GetInt("wand"));
        // A third launch on the same day must not show the wheel again.
        Host.Start();
        Assert.Null(Find("DailyGift"));
        server.Stop();
    }

    [Fact]
    public void Sound_SwitchesOffAndOnInMenuAndPause()
    {
        Start(NoTutorial);
        AudioSource music = StaticScript.objSoundAll.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Do("tap Sound");
        Assert.Equal((1, 1, false), (StaticScript.sound, PlayerPrefs.GetInt("sound"), music.isPlaying));
        // The sound is unmuted in the menu and muted again from the pause panel, which saves 1
        // once more.
        Do("tap Sound", "tap Classic", "tap Pause", "tap PauseSound");
        Assert.Equal((1, "SoundOff"), (PlayerPrefs.GetInt("sound"), Find("PauseSound").GetComponent<Image>().sprite.name));
        Do("tap Change");
        // With sound off, a refresh must leave every sound child inactive.
        Assert.DoesNotContain(Enumerable.Range(0, StaticScript.objSoundAll.transform.childCount), i => StaticScript.objSoundAll.transform.GetChild(i).gameObject.activeSelf);
        Do("tap PauseSound");
        Assert.Equal((0, true), (PlayerPrefs.GetInt("sound"), music.isPlaying));
    }

    [Fact]
    public void Classic_PlacesPiecesClearsARowAndScores()
    {
        // Row 0 is filled in columns 0 to 8, so one cell at (0, 9) completes it. The first drag
        // targets an occupied cell and must leave the tray unchanged.
        Start(Blocks("", Line(0, 0, 8)).Concat(new[] { ("block1", 0), ("block2", 1), ("block3", 11), ("highscore", 5) }).ToArray());
        Do("tap Classic", "drag 2 0 0");
        Assert.Equal(new[] { "Block1(Clone)", "Block21(Clone)", "Block43(Clone)" }, Tray());
        // No part of the piece may land, so row 5 stays empty.
        Do("drag 1 5 9");
        Assert.Equal("0000000000", Row(5));
        Do("drag 1 5 5", "drag 0 0 9");
        Assert.Equal("0000000000", Row(0));
        // The saved best of 5 is beaten, so 13 becomes the best in memory, in prefs and on screen.
        Assert.Equal((13, 13, 13), (StaticScript.scoreClassic, StaticScript.bestClassic, PlayerPrefs.GetInt("highscore")));
        Assert.Equal(("13", "13"), (Label("Score"), Label("Best")));
        Assert.NotNull(Find("NewBest"));
        // This places the last of the three pieces, so a fresh set of three must be dealt.
        Do("drag 2 7 0");
        Assert.Equal(3, Tray().Count(t => t != null));
    }

    [Fact]
    public void Challenge_FillingTheTargetClearsItScoresAndChangesTarget()
    {
        // A 4 by 4 block of cells with (3, 3) missing: 15 filled cells that one single block
        // completes.
        var square = Enumerable.Range(0, 4).SelectMany(r => Line(r, 0, 3)).Where(c => c != (3, 3)).ToArray();
        Start(Blocks("C", square).Concat(NoTutorial).Concat(new[] { ("typetarget", 3), ("Cblock1", 0), ("Cblock2", 1), ("Cblock3", 2) }).ToArray());
        Do("tap Challenge");
        Assert.Equal("Target3", Find("Target").GetComponent<Image>().sprite.name);
        Do("drag 0 3 3");
        Assert.Equal(0, Filled());
        // The counttarget of 1 records one cleared target.
        Assert.Equal((17, 17, 1), (StaticScript.scoreChallenge, PlayerPrefs.GetInt("highscoreC"), PlayerPrefs.GetInt("counttarget")));
        Assert.NotEqual(3, StaticScript.typeTarget);
        Assert.Equal("Target" + StaticScript.typeTarget, Find("Target").GetComponent<Image>().sprite.name);
        Assert.Equal(3, Tray().Count(t => t != null));
        // Three combo blocks in a row, one of them in the target: each blasts once (four effects each).
        Start(With(Blocks("C", square), Blocks("C", (0, 5), (0, 7)), NoTutorial, new[] { ("CobjArray00", 5), ("CobjArray05", 5), ("CobjArray07", 5), ("typetarget", 3), ("Cblock1", 0) }));
        // The wait of 6 seconds lets every blast finish before the effects are counted.
        Do("tap Challenge", "drag 0 3 3", "wait 6");
        Assert.Equal(12, Engine.Objects().Count(g => g.name.StartsWith("EatItem24")));
    }

    [Fact]
    public void Tutorial_GuidesTheFirstChallengeGame()
    {
        Start();
        Do("tap Challenge");
        Assert.NotNull(Find("Hand0"));
        Assert.Equal("Block9(Clone)", Tray()[0]);
        // Both drops are off the guided cell and must be refused, leaving the board empty.
        Do("drag 1 3 4", "drag 0 6 0");
        Assert.Equal(0, Filled());
        Do("drag 0 3 4");
        Assert.Null(Find("Tutorial0"));
        Assert.NotNull(Find("Hand1"));
        Assert.Equal("Block47(Clone)", Tray()[0]);
        // The wait of 3 seconds lets the second step settle, leaving exactly 2 filled cells before
        // the last tutorial panel.
        Do("drag 0 1 4", "wait 3");
        Assert.Equal(2, Filled());
        Assert.NotNull(Find("Tutorial2"));
        Do("tap GotIt");
        Assert.False(StaticScript.isFirstPlayer);
        Assert.Null(Find("Tutorial2"));
        // Finishing the tutorial must make the Change button usable again.
        Assert.True(Find("Change").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Refresh_DealsNewPiecesInBothModesAndShakesWithNoneLeft()
    {
        Start(NoTutorial.Concat(new[] { ("countreset", 1), ("block1", 0), ("block2", 1), ("block3", 2) }).ToArray());
        Do("tap Classic", "tap Change");
        // With one refresh saved, the first Change uses it, and 0 is saved as well.
        Assert.Equal((0, 0), (StaticScript.countChangeClassic, PlayerPrefs.GetInt("countreset")));
        Assert.NotEqual(new[] { "Block1(Clone)", "Block21(Clone)", "Block22(Clone)" }, Tray());
        string[] dealt = Tray();
        // With no refreshes left, the video offer is closed and Change must keep the same three
        // pieces.
        Do("tap CloseVideo", "tap Change");
        Assert.Equal(dealt, Tray());
        Assert.Equal("0", Label("Refreshes"));
        Do("tap Pause", "tap Home", "tap Challenge");
        string[] before = Tray();
        Do("tap Change");
        // No Challenge refresh count was seeded, and one Change leaves 2, so Challenge started
        // with 3 of its own.
        Assert.Equal((2, "2"), (StaticScript.countChangeChallenge, Label("Refreshes")));
        Assert.Equal(3, Tray().Count(t => t != null));
        Assert.NotEqual(before, Tray());
    }

    [Fact]
    public void Hammer_ClearsATappedBlockAndAsksForTheShopWithNoneLeft()
    {
        Start(Blocks("", (5, 5), (5, 6)).Concat(NoTutorial).Concat(new[] { ("hammer", 1) }).ToArray());
        Do("tap Classic", "tap Hammer");
        Assert.True(StaticScript.isUseHammer);
        // Hammer mode is on, and the top-left cell is empty before the tap.
        Assert.False(Host.Cell(0, 0));
        Do("cell 5 5");
        // Only (5, 5) is cleared; (5, 6) stays filled.
        Assert.Equal("0000001000", Row(5));
        Assert.Equal((0, 0, "0", false), (StaticScript.countHammer, PlayerPrefs.GetInt("hammer"), Label("Hammers"), StaticScript.isUseHammer));
        Assert.True(Find("Change").GetComponent<Button>().interactable);
        Do("tap Hammer");
        // With no hammers left, a tap asks to buy rather than entering hammer mode.
        Assert.NotNull(Find("AskHammer"));
    }

    [Fact]
    public void GameOver_OffersVideoThenShopThenShowsTheResult()
    {
        // A full board with no refreshes leaves no move, so the game is over at once.
        Start(FullBoard("").Concat(new[] { ("countreset", 0), ("score", 42), ("highscore", 50) }).ToArray());
        Do("tap Classic");
        Assert.NotNull(Find("VideoOffer"));
        Assert.All(Tray(), t => Assert.NotNull(t));
        Do("tap NoVideo");
        Assert.NotNull(Find("AskShop"));
        Do("tap AskShopClose", "wait 4");
        Assert.NotNull(Find("GameOver"));
        Assert.Equal(("42", "50"), (Label("FinalScore"), Label("FinalBest")));
        Assert.Contains("buttons: OverReplay OverShare OverRate OverLeaderboard\n", Host.Show());
        Assert.False(Host.Tap("Pause"));
        // Game over clears the saved board and sets the saved refresh count back to 3.
        Assert.Equal((0, 3), (PlayerPrefs.GetInt("objArray00"), PlayerPrefs.GetInt("countreset")));
    }

    [Fact]
    public void Wand_ClearsTheBoardAndPlayGoesOn()
    {
        // A full Challenge board with wands in stock offers a wand instead of the video path.
        Start(FullBoard("C").Concat(NoTutorial).Concat(new[] { ("countresetC", 0), ("deadvideoC", 1), ("wand", 2) }).ToArray());
        Do("tap Challenge");
        Assert.NotNull(Find("WandOffer"));
        Do("tap WandYes", "wait 6");
        Assert.Equal(0, Filled());
        // Using the wand costs one wand and saves Cusewand as 1.
        Assert.Equal((1, "1", 1), (StaticScript.countWand, Label("Wands"), PlayerPrefs.GetInt("Cusewand")));
        Do("drag 0 4 4");
        Assert.NotEqual(0, Filled());
    }

    [Fact]
    public void RewardedVideo_IsOfferedAtTwoRefreshesAndGivesOne()
    {
        Start(NoTutorial);
        // One refresh out of three leaves two and brings up the video offer.
        Do("tap Classic", "tap Change");
        Assert.NotNull(Find("RefreshOffer"));
        Assert.Equal(1, PlayerPrefs.GetInt("video"));
        Do("tap Video");
        Assert.Equal("CONGRATULATION! YOU HAVE RECEIVED 1 REFRESH!", Label("VideoResultText"));
        Do("tap VideoResultClose");
        Assert.Equal((3, "3"), (StaticScript.countChangeClassic, Label("Refreshes")));
        Assert.Null(Find("VideoResult"));
        Do("tap Change");
        // A second Change must not offer the video again.
        Assert.Null(Find("RefreshOffer"));
    }

    [Fact]
    public void Pause_ResumesReplaysAndQuitsToTheMenu()
    {
        Start(Blocks("", (0, 0)).Concat(new[] { ("score", 7), ("countreset", 1) }).ToArray());
        Do("tap Classic", "tap Pause");
        Assert.True(StaticScript.isPause);
        string[] tray = Tray();
        // Drags while paused must be ignored.
        Do("drag 0 5 5");
        Assert.Equal(tray, Tray());
        Do("tap Resume");
        Assert.Null(Find("PausePanel"));
        Assert.False(StaticScript.isPause);
        Do("tap Pause", "tap Replay");
        // Replay empties the board, resets the score and gives back 3 refreshes, even though 1 was
        // saved.
        Assert.Equal((0, 0, 3), (Filled(), StaticScript.scoreClassic, StaticScript.countChangeClassic));
        Do("drag 0 5 5", "tap Pause", "tap Home");
        Assert.Equal("SceneMenu", Engine.ActiveScene);
        // The board is saved when leaving, with the placed piece at (5, 5) stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("objArray55"));
    }

    [Fact]
    public void SaveAndResume_RestoresBoardTrayAndScoreAfterARestart()
    {
        Start(NoTutorial);
        Do("tap Challenge", "drag 0 4 4", "tap Change", "tap CloseVideo");
        string board = string.Concat(Enumerable.Range(0, 10).Select(Row));
        string[] tray = Tray();
        int score = StaticScript.scoreChallenge, target = StaticScript.typeTarget;
        Do("tap Pause", "tap Home");
        // A second launch must restore the board, tray, score, target and refresh count from the
        // saved values.
        Host.Start();
        Do("tap Challenge");
        Assert.Equal(board, string.Concat(Enumerable.Range(0, 10).Select(Row)));
        Assert.Equal(tray, Tray());
        Assert.Equal((score, target, 2), (StaticScript.scoreChallenge, StaticScript.typeTarget, StaticScript.countChangeChallenge));
        Assert.Equal(score.ToString(), Label("Score"));
        // A quit while a clear runs saves a board that loads again, in both modes.
        var square = Enumerable.Range(0, 4).SelectMany(r => Line(r, 0, 3)).Where(c => c != (3, 3)).ToArray();
        // Each mode drags one piece that completes a clear and then quits after the given seconds,
        // before the clear ends. The reloaded board must hold only 0 or 1 and at least one piece
        // in the tray.
        foreach (var (mode, saved, row, col, seconds) in new[] { ("Classic", Blocks("", Line(0, 0, 8)), 0, 9, 0.5f), ("Challenge", Blocks("C", square), 3, 3, 0.9f) })
        {
            Start(With(saved, NoTutorial, new[] { ("typetarget", 3), ("block1", 0), ("Cblock1", 0) }));
            Do("tap " + mode);
            Host.Drag(0, row, col);
            Engine.Run(seconds);
            Host.Tap("Pause");
            Do("tap Home", "tap " + mode);
            Assert.Contains(Tray(), t => t != null);
            Assert.All(Host.Board, r => Assert.All(r, v => Assert.InRange(v, 0, 1)));
        }
    }

    [Fact]
    public void Shop_OpensBuysUnpaidAndCloses()
    {
        Start(NoTutorial.Concat(new[] { ("hammer", 2) }).ToArray());
        Do("tap Shop");
        // Buy3 has popped in to full scale.
        Assert.Equal(Vector3.one.x, Find("Buy3").transform.localScale.x);
        Do("tap Buy0");
        // The unpaid purchase is only printed; the hammer count stays at 2.
        Assert.Contains("[billing] item0: not paid", output.ToString());
        Do("tap ShopClose");
        Assert.Null(Find("ShopPanel"));
        Assert.Equal((2, "2"), (StaticScript.countHammer, Label("Hammers")));
        Do("tap Classic", "tap Hammer", "tap Hammer", "tap Pause", "tap Resume");
        // From here on purchases count as paid, and zero hammers makes the Hammer tap ask to buy.
        Billing.Store.AnswerPaidForTest(true);
        PlayerPrefs.SetInt("hammer", 0);
        StaticScript.countHammer = 0;
        Do("tap Hammer", "tap AskHammerYes", "tap Buy7", "tap ShopClose", "tap Hammer", "tap AskHammerYes");
        Assert.True(StaticScript.isBuyNoAd);
        Assert.Null(Find("Buy7"));
        // Buy7 sets isBuyNoAd and is removed, while Buy6 stays.
        Assert.NotNull(Find("Buy6"));
    }

    [Fact]
    public void Leaderboard_ReportsBothBestScoresAndShowsThem()
    {
        Start(("highscore", 3210), ("highscoreC", 4321));
        Do("tap Leaderboard");
        Assert.Contains("LEADERBOARD_CLASSIC_ID: 3210", output.ToString());
        Assert.Contains("LEADERBOARD_CHALLENGE_ID: 4321", output.ToString());
        // Opening the leaderboard must not arm the ad for coming back.
        Assert.False(StaticScript.isShowAdsLeave);
    }

    [Fact]
    public void ShareRateAndMoreGames_OpenTheirAddresses()
    {
        Start(FullBoard("").Concat(new[] { ("countreset", 0), ("deadvideo", 1) }).ToArray());
        // Sharing and rating are reached through game over, so a full board with no refreshes is
        // seeded.
        Do("tap MoreGames", "tap Classic", "tap AskShopClose", "wait 4", "tap OverShare", "tap OverRate");
        string said = output.ToString();
        Assert.Contains("[open url] https://play.google.com/store/apps/developer?id=Sample+Studio", said);
        Assert.Contains("[share] Share With Friends: Simple gameplay like Tetris!", said);
        Assert.Contains("https://play.google.com/store/apps/details?id=" + Application.identifier, said);
        Assert.Contains("[open url] market://details?id=" + Application.identifier, said);
        // Rating saves rate as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
    }

    [Fact]
    public void Interstitials_ShowOnEverySecondQuitAndOnComingBack()
    {
        Start(NoTutorial);
        Do("tap Classic", "tap Pause", "tap Home");
        Assert.DoesNotContain("[ad]", output.ToString());
        Do("tap Classic", "tap Pause", "tap Home");
        // The first quit shows no ad and the second shows one.
        Assert.Single(output.ToString().Split("[ad] InterstitialAd shown").Skip(1));
        Do("leave", "back");
        // Leaving and coming back shows another ad, for two in all.
        Assert.Equal(2, output.ToString().Split("[ad] InterstitialAd shown").Length - 1);
        Do("tap Leaderboard", "leave", "back");
        // Coming back from the leaderboard adds no ad.
        Assert.Equal(2, output.ToString().Split("[ad] InterstitialAd shown").Length - 1);
    }

    [Fact]
    public void AnimatedScreens_PanelsPopInAndHideAndPicturesFollow()
    {
        // A taller screen than the default 1080 by 1920, so the panels must fit a different shape.
        Screen.currentResolution = new Resolution { width = 1080, height = 2220 };
        Start(("typetarget", 6));
        Do("tap Challenge");
        Assert.Equal("TutorialA2", Find("Tutorial0").GetComponent<Image>().sprite.name);
        // The tutorial shows target 4 even though 6 was saved.
        Assert.Equal("Target4", Find("Target").GetComponent<Image>().sprite.name);
        // Pause cannot be tapped while the tutorial runs.
        Assert.False(Host.Tap("Pause"));
        Do("drag 0 3 4", "drag 0 1 4", "wait 3", "tap GotIt", "tap Pause");
        // The pause panel's Resume button reaches full scale, within three decimal places.
        Assert.Equal(1f, Find("Resume").transform.localScale.x, 3);
        Do("tap Resume");
        Assert.Null(Find("PausePanel"));
    }
}
