using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : PlayTest
{
    static Vector3 At(string name) => Obj(name).transform.position;

    static float Turn => Obj("Cylinder").transform.rotation.eulerAngles.y;

    [Fact]
    public void PlayStartsScoringAndSteersTheCylinder()
    {
        StartLevel();
        Assert.False(Shown("Game Manager") || Interactable("Left") || Interactable("Right"));
        Do("key P", "wait 2");
        Assert.True(Shown("Game Manager") && Interactable("Left") && Interactable("Right"));
        Assert.InRange(ScoreManager.Score, 3, 4);
        Assert.Equal("" + ScoreManager.Score, Text("Score"));
        Do("click Left");
        float turn = Turn;
        Do("wait 1");
        Assert.Equal(turn - 60 * 1.5f, Turn, 2);
        Do("key RightArrow", "wait 1");
        Assert.Equal(turn + 1.5f, Turn, 2);
        Do("click Right", "key LeftArrow");
        Assert.Equal(turn + 3, Turn, 2);
        float z = At("Sphere").z;
        Do("wait 1");
        Assert.Equal(z + 60 * 0.15f, At("Sphere").z, 2);
        Assert.Equal(At("Sphere").z, At("Camera").z);
    }

    [Fact]
    public void InfoPanelShowsOnDayUntilScoreFifteen()
    {
        StartLevel();
        Assert.True(Shown("InfoPanel"));
        Do("click HideInfo");
        Assert.False(Shown("InfoPanel"));
        StartLevel("Night");
        Assert.False(Shown("InfoPanel"));
        StartLevel();
        Assert.True(Shown("InfoPanel"));
        Do("click Play", "wait 8");
        StartLevel();
        Assert.False(Shown("InfoPanel"));
    }

    [Fact]
    public void BallsGiveTheirTextureLivesAndScoreDoubler()
    {
        foreach (int ball in new[] { 5, 6 })
        {
            StartLevel(ball: ball);
            Assert.Equal("Ball" + ball, Obj("Sphere").GetComponent<Renderer>().material.mainTexture.name);
            Assert.Equal(ball == 5, Shown("Fire"));
            Assert.Equal(new[] { true, true, true, ball == 6 }, new[] { "Life1", "Life2", "Life3", "Life4" }.Select(Shown));
            Do("click Play");
            for (int life = ball - 3; life > 0; life--)
            {
                Do("touch Enemy");
                Assert.False(Shown("Life" + (life + 1)) || Shown("Obstacle") || ScoreManager.GameOver);
                Do("wait 0.3");
                Assert.True(Shown("Obstacle"));
            }
            Do("touch Enemy");
            Assert.True(ScoreManager.GameOver);
            Assert.False(Shown("Life1"));
        }
        StartLevel(ball: 4);
        Do("click Play", "wait 3");
        int score = ScoreManager.Score;
        Do("touch Enemy");
        Assert.Equal("  " + 2 * score, Text("ScoreValue"));
        Assert.Equal(2 * score, Saved("HighestRecordedScore"));
    }

    [Fact]
    public void CoinsAreCountedAndPowerUpsLastTwentySeconds()
    {
        StartLevel(saved: ("NoOfCoinsCollected", 7));
        Do("click Play", "touch Coin");
        Assert.False(Shown("Coin"));
        Assert.Equal("8", Text("Coins"));
        Do("touch Multiplier2x", "wait 10");
        Assert.InRange(ScoreManager.Score, 39, 42);
        Assert.Equal(0.5f, Obj("MultiplierBar").GetComponent<Image>().fillAmount, 1);
        Do("wait 10.5");
        Assert.False(Shown("MultiplierBar"));
        int score = ScoreManager.Score;
        Do("wait 5");
        Assert.InRange(ScoreManager.Score - score, 9, 11);
        Do("touch Enemy");
        Assert.Equal(8, Saved("NoOfCoinsCollected"));

        StartLevel();
        Do("click Play", "touch Multiplier2x", "wait 15", "touch Respawn", "touch Respawn", "touch Multiplier2x", "wait 10");
        Assert.Equal(0.5f, Obj("MultiplierBar").GetComponent<Image>().fillAmount, 1);
        Do("wait 12");
        score = ScoreManager.Score;
        Do("wait 5");
        Assert.InRange(ScoreManager.Score - score, 9, 11);

        StartLevel();
        Do("touch Respawn", "touch Magnet", "wait 0.5");
        var coins = Engine.Objects.Where(o => o.name == "Coin" && o.activeInHierarchy).ToList();
        Assert.Equal(At("Sphere"), coins[0].transform.position);
        Assert.Equal(new Vector3(0, 30, 3), coins[1].transform.position);
        Do("wait 20");
        Assert.False(Shown("MagnetBar"));
        Assert.Equal(new Vector3(0, 0, 3), coins[0].transform.position);

        StartLevel();
        Do("click Play", "touch Magnet", "wait 5", "touch Respawn", "touch Respawn", "touch Respawn", "touch Magnet", "wait 10");
        Assert.Equal(0.5f, Obj("MagnetBar").GetComponent<Image>().fillAmount, 1);
    }

    [Fact]
    public void RespawnPlacesSegmentsFromThePoolByScore()
    {
        StartLevel();
        Do("click Play");
        for (int i = 0; i < 12; i++)
            Do("touch Respawn", "touch Trees Respawn");
        var placed = Engine.Objects.Where(o => o.name.StartsWith("Segment") && o.activeInHierarchy).ToList();
        Assert.Equal(24, placed.Count);
        Assert.All(placed, s => Assert.Contains(s.name, new[] { "Segment1(Clone)", "Segment2(Clone)" }));
        Assert.All(placed, s => Assert.True(s.transform.Cast<Transform>().All(c => c.gameObject.activeSelf)));
        Assert.Equal(12, placed.Count(s => s.transform.position.Equals(new Vector3(0, 30, 0))));
        Assert.Equal(12, placed.Count(s => s.transform.position.Equals(new Vector3(-6.03f, 30, 11.7f))));

        Do("wait 12");
        for (int i = 0; i < 12; i++)
            Do("touch Trees Respawn");
        Assert.Contains(Engine.Objects, o => o.name == "Segment3(Clone)" && o.activeInHierarchy);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Segment4(Clone)" && o.activeInHierarchy);
        Do("wait 30");
        for (int i = 0; i < 12; i++)
            Do("touch Respawn");
        Assert.Contains(Engine.Objects, o => o.name == "Segment4(Clone)" && o.activeInHierarchy);
    }

    [Fact]
    public void SpeedRisesAndMedalsAreWonWithTheBestScoreFlourish()
    {
        StartLevel(saved: ("HighestRecordedScore", 20));
        Do("click Play", "wait 10.1");
        Assert.False(Obj("ScoreObj").GetComponent<Animation>().isPlaying);
        Do("wait 0.5");
        Assert.True(Obj("ScoreObj").GetComponent<Animation>().isPlaying);
        Assert.Equal("BestScoreAudio", Obj("Game Manager").GetComponent<AudioSource>().clip.name);
        Do("wait 4.5");
        Assert.Equal((30, 0.18f, 1.7f), (ScoreManager.Score, ScoreManager.speed, ScoreManager.RotateSpeed));
        Do("wait 10");
        Assert.True(Shown("BronzeMedal") && Shown("Fireworks1") && Shown("MedalsBg"));
        Do("wait 2.1");
        Assert.False(Shown("Fireworks1"));
        Do("wait 73");
        Assert.True(Shown("SilverMedal") && Shown("GoldMedal"));
        Assert.Equal((1, 1, 1), (Saved("TotalBBadges"), Saved("TotalSBadges"), Saved("TotalGBadges")));
        Assert.Equal(0.15f + 4 * 0.03f, ScoreManager.speed, 3);
        Do("wait 50");
        Assert.Equal(300, ScoreManager.Score);
        Assert.Equal(0.15f + 6 * 0.03f, ScoreManager.speed, 3);
        Assert.Equal(1.5f + 6 * 0.2f, ScoreManager.RotateSpeed, 3);
    }

    [Fact]
    public void GameOverSavesTheRunAndEveryTwelfthReplayAsksForARating()
    {
        StartLevel(saved: ("HighestRecordedScore", 3));
        Do("click Play", "wait 2.6", "touch Enemy");
        Assert.Equal(new[] { "   5", "  BEST", "   5" }, new[] { Text("ScoreValue"), Text("BestLabel"), Text("BestValue") });
        Assert.True(Obj("GameOver").GetComponent<Animation>().isPlaying);
        Assert.False(Shown("MenuPanel"));
        Assert.Equal(5, Saved("HighestRecordedScore"));
        Do("wait 1");
        Assert.True(Shown("BestImg"));

        Do("click Replay", "click Play", "wait 1", "touch Enemy", "wait 1");
        Assert.Equal(("   2", "   5"), (Text("ScoreValue"), Text("BestValue")));
        Assert.False(Shown("BestImg") || Shown("RateUsPanel"));
        for (int i = 2; i <= 12; i++)
            Do("click Replay");
        Do("click Play", "touch Enemy");
        Assert.True(Shown("RateUsPanel"));
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.game", Do("click RateUs"));
    }

    [Fact]
    public void EveryFourthReplayOffersAVideoToSaveTheRun()
    {
        foreach (var end in new[] { "Finished", "Skipped", "Failed", "NoThanks" })
        {
            StartLevel();
            Do("click Replay", "click Replay", "click Replay", "click Replay", "click Play", "wait 2", "touch Enemy");
            Assert.True(Shown("SaveLifePop") && InitializingScript.TimeIsPaused && !ScoreManager.GameOver);
            int score = ScoreManager.Score;
            Environment.SetEnvironmentVariable("ADS_RESULT", end == "NoThanks" ? null : end);
            Do(end == "NoThanks" ? "click NoThanks" : "click SaveLife");
            Assert.False(Shown("SaveLifePop"));
            if (end != "Finished")
            {
                Assert.True(ScoreManager.GameOver);
                continue;
            }
            Assert.Equal("3", Text("CountDown"));
            Assert.Equal("2", Do("wait 0.6") + Text("CountDown"));
            Assert.Equal("1", Do("wait 1") + Text("CountDown"));
            Assert.Equal("GO!", Do("wait 1") + Text("CountDown"));
            Assert.Equal(score, ScoreManager.Score);
            Do("wait 1.2");
            Assert.False(Shown("CountDown"));
            Assert.InRange(ScoreManager.Score, score + 2, score + 3);
            Do("touch Enemy");
            Assert.True(ScoreManager.GameOver);
        }
    }

    [Fact]
    public void AfterARunReplayThemesBallsAndEscapeLeaveTheLevel()
    {
        StartLevel();
        Assert.DoesNotContain("interstitial", Do("click Replay"));
        Assert.Contains("interstitial ad shown", Do("click Replay"));
        Assert.Equal(3, Application.loadedLevel);
        Do("click Play", "touch Enemy", "click Themes");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("MenuMusic", Obj("Music").GetComponent<AudioSource>().clip.name);
        Do("click Snow", "click Balls");
        Assert.Equal(1, Application.loadedLevel);
        Do("click Select", "click Rainy", "click Play");
        Assert.Equal(1, Regex.Count(Do("key Escape 5"), "video ad shown"));
        Assert.Equal(2, Application.loadedLevel);

        StartLevel(saved: ("NoAds", 1));
        Assert.DoesNotContain("interstitial", Do("click Replay", "click Replay"));
        Do("click Play");
        Assert.DoesNotContain("video", Do("key Escape"));
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MenuMusicLivesOnAndPlaysTheGameplayMusic()
    {
        var music = Obj("Music");
        Do("click Play", "click Select", "click Fantasy", "click Play");
        Assert.Same(music, Obj("Music"));
        Assert.Equal("GamePlayMusic", music.GetComponent<AudioSource>().clip.name);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void KeysPauseResumeAndLoadTheirScenes()
    {
        StartLevel();
        Do("click Play", "wait 1", "key Space", "wait 2");
        int score = ScoreManager.Score;
        Do("wait 2");
        Assert.Equal(score, ScoreManager.Score);
        Do("key K", "wait 1");
        Assert.InRange(ScoreManager.Score, score + 1, score + 2);
        foreach (var (key, level) in new[] { ("N", 2), ("S", 4), ("C", 5), ("L", 3), ("D", 1) })
        {
            StartLevel("Cartooni");
            Do("key " + key);
            Assert.Equal(level, Application.loadedLevel);
        }
    }

    [Fact]
    public void PlayButtonTreeAndSetUpMove()
    {
        Do("wait 1");
        Assert.Equal(5, At("Play").y, 0);
        Do("wait 2");
        Assert.Equal(5, At("Play").y, 0);
        StartLevel();
        var tree = At("Tree");
        var setUp = At("SetUp");
        Do("wait 1");
        Assert.Equal(tree.y - 60 * 0.03f, At("Tree").y, 2);
        Assert.Equal(setUp.y - 1, At("SetUp").y, 1);
    }

    [Fact]
    public void ScreensAreLoggedForMenuBallAndTheme()
    {
        Assert.Contains("analytics screen: Main Menu", Do("click Play", "click Back"));
        var themes = new[] { ("Day", "Day"), ("SunShine", "SunShine"), ("Night", "Night"), ("Cartooni", "CartooniNight"), ("Snow", "Snow"), ("Rainy", "Rainy"), ("Fantasy", "Fantasy") };
        foreach (var (theme, screen) in themes)
        {
            var printed = StartLevel(theme, 3);
            Assert.Contains("analytics screen: Playing With Ball No 3\n", printed);
            Assert.Contains("analytics screen: " + screen + " Theme", printed);
        }
    }
}
