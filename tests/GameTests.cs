/*
 * The game is played end to end here: each test's constructor reopens the player on Splash with a
 * fresh pad, and the tests step frames only through Player.Do. They then check the printed screen
 * and the public fields of the game's scripts. Engine state is static, so each test relies on that
 * fresh load, and timings are counted in frames at 60 a second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Input;
using UnityEngine.SceneManagement;
using Xunit;

// Each test plays the game through the player's own scenes and commands.
public class GameTests
{
    // The stick command that reaches MailPile1 to MailPile4.
    static readonly string[] sticks = { "stick -1 1", "stick 1 1", "stick -1 -1", "stick 1 -1" };

    public GameTests()
    {
        Console.SetError(TextWriter.Null); // the scripts log every frame
        Player.Open();
    }

    static string Do(string command) => Player.Do(command);

    static MailPileScript Pile(int n) => GameObject.Find("MailPile" + n).GetComponent<MailPileScript>();

    static MultiplierScript Score => GameObject.Find("ScoreHandler").GetComponent<MultiplierScript>();

    /// <summary>
    /// After the start press this steps one frame at a time until the name changes, so the test
    /// begins right after MainScene loads, before its scripts have run a frame.
    /// </summary>
    static void StartMain()
    {
        Do("start");
        while (SceneManager.GetActiveScene().name != "MainScene") Do("wait 0.02");
    }

    // Loads the scene while no pad is connected, runs a second of frames, then connects the pad.
    static void LoadWithNoPadThenConnect(string scene)
    {
        Gamepad pad = Gamepad.current;
        Gamepad.current = null;
        SceneManager.LoadScene(scene);
        // The first of these 60 frames loads the scene, and the other 59 run its scripts with no
        // pad.
        Do("wait 1");
        Gamepad.current = pad;
    }

    // Stands at pile n until its letter shows and the last throw has landed, then presses the
    // letter's button or another; returns the letter.
    static LetterScript Sort(int n, bool right)
    {
        Do(sticks[n - 1]);
        Do("wait 1");
        LetterScript letter = Pile(n).GetComponentInChildren<LetterScript>();
        string button = Pile(n).activeLetter.ToLower();
        // The wrong press is b for an A letter and a for any other, so it never matches the
        // letter.
        Do(right ? button : button == "a" ? "b" : "a");
        return letter;
    }

    [Fact]
    public void StartFadesTheSplashInOverOneSecondThenLoadsMainScene()
    {
        LoadWithNoPadThenConnect("Splash");
        SpriteRenderer fade = GameObject.Find("Fade").GetComponent<SpriteRenderer>();
        Assert.Equal(0, fade.color.a);
        Do("start");
        Do("wait 0.5");
        // After the press and 30 more frames, the alpha has climbed to about one half.
        Assert.InRange(fade.color.a, 0.5f, 0.55f);
        // With 1 + 30 + 27 = 58 frames since the press the splash still shows; 6 more frames load
        // MainScene.
        Assert.StartsWith("== Splash", Do("wait 0.45"));
        Assert.StartsWith("== MainScene", Do("wait 0.1"));
    }

    [Fact]
    public void StickDiagonalsPutTheCourierAtTheirPilesUntilGameOver()
    {
        LoadWithNoPadThenConnect("MainScene");
        Transform courier = GameObject.Find("Courier").transform;
        Vector3 neutral = courier.position;
        for (int n = 1; n <= 4; n++)
        {
            Do(sticks[n - 1]);
            Assert.Equal(Pile(n).transform.position, courier.position);
        }
        Do("stick 0 1");
        Assert.Equal(neutral, courier.position);

        Do("wait 3");
        // Three wrong sorts take all three lives, and after that the stick no longer moves the
        // courier.
        for (int i = 0; i < 3; i++) Sort(1, right: false);
        Do(sticks[0]);
        Assert.Equal(neutral, courier.position);
    }

    [Fact]
    public void FirstDeliveryComesAfterThreeSecondsAndTheSpriteFollowsTheCount()
    {
        StartMain();
        Do("wait 2.9");
        Assert.Equal(0, Pile(1).currentMail);
        Do("wait 0.2");
        // Between 2.9 s and 3.1 s, each pile gets its first delivery.
        Assert.All(Enumerable.Range(1, 4), n => Assert.InRange(Pile(n).currentMail, 3, 5));
        Do("wait 20");
        foreach (int mail in new[] { 0, 3, 4, 6, 7, 10, 11 })
        {
            Pile(1).currentMail = mail;
            // Counts map to sprites by band: 0 to post0, 1–3 to post1, 4–6 to post2, 7–10 to post3
            // and 11 or more to post4, so 7 gives post3; the space after the name keeps the match
            // to the whole name.
            Assert.Contains($"MailPile1: post{(mail == 0 ? 0 : mail <= 3 ? 1 : mail <= 6 ? 2 : mail <= 10 ? 3 : 4)} ", Do("wait 0.02"));
        }
    }

    [Fact]
    public void ALetterShowsOnlyAtItsPileAndEachPressTakesOneLetter()
    {
        StartMain();
        Do("wait 3.1");
        // Before the courier reaches pile 1, the pile has no letter child at all.
        Assert.Null(Pile(1).GetComponentInChildren<LetterScript>());
        Do(sticks[0]);
        Do("wait 0.1");
        SpriteRenderer letter = Pile(1).GetComponentInChildren<LetterScript>().GetComponent<SpriteRenderer>();
        Assert.Equal(1, letter.color.a);
        Do(sticks[1]);
        Do("wait 0.1");
        // Leaving for pile 2 hides pile 1's letter by its alpha, while the object stays.
        Assert.Equal(0, letter.color.a);

        int mail = Pile(1).currentMail;
        Sort(1, right: true);
        // A right sort takes one letter and counts one toward the multiplier; a wrong one takes
        // one letter, resets the count and costs a life, so HP goes from 3 to 2.
        Assert.Equal((mail - 1, 1, 3), (Pile(1).currentMail, Score.currMultiCount, Score.HP));
        Sort(1, right: false);
        Assert.Equal((mail - 2, 0, 2), (Pile(1).currentMail, Score.currMultiCount, Score.HP));
    }

    [Fact]
    public void ARightSortFliesAlongItsColourAndScoresAWrongOneIsTrashed()
    {
        StartMain();
        Do("wait 3");
        LetterScript wrong = Sort(1, right: false);
        Do("wait 0.1");
        Assert.Same(Pile(1).transform.Find("TrashCurve").GetComponent<BezierCurve>(), wrong.curve);
        Assert.True(wrong.GetComponent<AudioSource>().isPlaying);

        // Eleven letters, so that each colour is most likely thrown at least once.
        for (int sorts = 0; sorts < 11; sorts++)
        {
            // Integer division spreads the sorts over piles 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, so
            // pile 1, which had the wrong sort, gets two more and each other pile gets three.
            int n = 1 + (sorts + 1) / 3;
            LetterScript right = Sort(n, right: true);
            Do("wait 0.5");
            // A, B, X and Y map to green, red, blue and yellow.
            string colour = new[] { "GreenCurve", "RedCurve", "BlueCurve", "YellowCurve" }["ABXY".IndexOf(right.tag)];
            Assert.Same(Pile(n).transform.Find(colour).GetComponent<BezierCurve>(), right.curve);
            Assert.False(right.GetComponent<AudioSource>().isPlaying);
            if (sorts > 0) continue;
            // The first right sort has scored nothing 0.5 s after the press, and 1 a full second
            // after it.
            Assert.Equal(0, Score.scorecount);
            Do("wait 0.5");
            Assert.Equal(1, Score.scorecount);
            // The trashed letter and this one have each left their particles in the scene.
            Assert.Equal(3, Engine.Active().Count(o => o.name == "BinParticles"));
        }
    }

    [Fact]
    public void SixRightSortsRaiseTheMultiplierAndTheMarkersFollow()
    {
        StartMain();
        Do("wait 3");
        // Three right sorts light three of the five pips.
        for (int i = 0; i < 3; i++) Sort(1, right: true);
        string screen = Do("wait 0.1");
        Assert.Contains("Pip3: pip", screen);
        Assert.DoesNotContain("Pip4", screen);

        for (int i = 0; i < 3; i++) Sort(2, right: true);
        screen = Do("wait 0.1");
        Assert.Contains("MultiText: \"x2\"", screen);
        Assert.Contains("ScoreHandler plays level up", screen);
        // The sixth right sort raises the multiplier to x2, plays the level-up sound and takes the
        // pips off the screen again.
        Assert.DoesNotContain("Pip1", screen);

        Sort(3, right: true);
        int score = Score.scorecount;
        Do("wait 1");
        // At x2, one right sort scores 2.
        Assert.Equal(score + 2, Score.scorecount);

        Sort(3, right: false);
        screen = Do("wait 0.1");
        // A wrong sort drops the multiplier back to x1 and shows the first lost-life marker.
        Assert.Contains("MultiText: \"x1\"", screen);
        Assert.Contains("LostLife1", screen);
        Assert.DoesNotContain("LostLife2", screen);
    }

    [Fact]
    public void TheMeterFollowsTheTotalAndWarnsAbove45()
    {
        StartMain();
        Do("wait 3.1");
        MailCounting meter = GameObject.Find("OverflowMeter").GetComponent<MailCounting>();
        // The meter's x scale is the total mail over 60, so 16 letters give about 0.27.
        Assert.Equal(Enumerable.Range(1, 4).Sum(n => Pile(n).currentMail) / 60f, meter.transform.localScale.x);

        Pile(1).currentMail = 45 - Enumerable.Range(2, 3).Sum(n => Pile(n).currentMail);
        // A total of exactly 45 plays no warning, while 46 does.
        Assert.DoesNotContain("OverflowMeter plays", Do("wait 0.02"));
        Pile(1).currentMail++;
        Assert.Contains("OverflowMeter plays warning", Do("wait 0.02"));
        Pile(1).currentMail = 100;
        // With 100 letters the line has no x scale, so the scale is capped at 1 rather than
        // reaching 100 / 60.
        Assert.Contains("OverflowMeter: overflow meter at (0, -4)\n", Do("wait 0.02"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LosingAllLivesOrFillingTheMeterEndsTheRound(bool byMeter)
    {
        StartMain();
        Do("wait 3");
        Sort(1, right: true);
        Do("wait 1");
        // Either a full meter (60 letters) or three wrong sorts ends the round; either way the
        // score is 1, from the one right sort.
        if (byMeter) Pile(2).currentMail = 60;
        else for (int i = 0; i < 3; i++) Sort(2, right: false);
        string screen = Do("wait 0.1");
        Assert.Contains("GameOverPanel: game over", screen);
        Assert.Contains("FinalScore: \"Your Score: 1\"", screen);
        Assert.DoesNotContain("ScoreText", screen);
        // Either music clip may be the one playing, but it must be at volume 0.
        Assert.Matches("Music plays music \\w+ at volume 0", screen);
        Assert.Contains("GameOverPanel plays end", screen);
        if (!byMeter) Assert.All(new[] { 1, 2, 3 }, i => Assert.Contains("LostLife" + i, screen));
    }

    [Fact]
    public void TheIntroPlaysOnceThenTheLoopRepeats()
    {
        StartMain();
        // The 4-second intro still plays at 3.9 s; by 4.1 s the loop clip has taken over, and it
        // is still playing 8 s later.
        Assert.Contains("Music plays music intro\n", Do("wait 3.9"));
        Assert.Contains("Music plays music loop\n", Do("wait 0.2"));
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().loop);
        Assert.Contains("Music plays music loop\n", Do("wait 8"));
    }

    [Fact]
    public void F2InMainSceneReturnsToSplash()
    {
        StartMain();
        // The F2 press lands in the one frame this runs, and the scene loads at the end of that
        // same frame.
        Assert.StartsWith("== Splash", Do("f2"));
    }
}
