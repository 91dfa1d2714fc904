/*
 * Tests the game through the same LoadScene and SendMessage path as the console runner. Frames are
 * stepped by hand with a chosen deltaTime, so timed behaviour can be checked exactly. Saves go to
 * a new temporary directory for each test, and sign-in succeeds unless a test sets
 * PLAY_GAMES_OFFLINE. Both of these settings are read by the stubs. The assertions read the
 * objects' recorded state directly: Animator parameters, Text strings, RectTransform angles, and
 * the Play Games achievement set and best scores.
 */
using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The game keeps its state in static fields, so every test starts it anew from the same state.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance of this class for each test, so this constructor runs before
    /// every one.
    /// </summary>
    public GameTests()
    {
        Variables.ap = 0;
        Variables.apm = 1;
        Variables.FirstTime = true;
        Time.deltaTime = 0;
        Environment.SetEnvironmentVariable("PLAY_GAMES_OFFLINE", null);
        // With a new empty directory, PlayerPrefs.HasKey starts false, and no save from an earlier
        // test can be loaded.
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Directory.CreateTempSubdirectory().FullName);
    }

    /// <summary>
    /// Sets deltaTime before Update, as the console loop does, so one call stands for one frame of
    /// the given length.
    /// </summary>
    static void Frame(Kitchen kitchen, float seconds)
    {
        Time.deltaTime = seconds;
        kitchen.SendMessage("Update");
    }

    static PlayGamesPlatform PlayGames
    {
        get { return (PlayGamesPlatform)Social.Active; }
    }

    [Fact]
    public void ClickingThePizzaAddsPizzas()
    {
        Kitchen kitchen = Program.LoadScene();
        kitchen.SendMessage("OnClickPizza");
        kitchen.SendMessage("OnClickPizza");
        Frame(kitchen, 0.1f);
        Assert.Equal("2", kitchen.TEXT_AP.text);
        Assert.True(kitchen.AUDIO_Click_sound.isPlaying);
        Assert.True(kitchen.GO_ComboSign.activeSelf);
    }

    [Fact]
    public void CombosRiseWithClicksAndDropOneTierASecond()
    {
        Kitchen kitchen = Program.LoadScene();
        // Slot i holds the sign shown after the i-th click; slot 0 is left unused so indices match
        // click counts.
        string[] signs = new string[142];
        for (int click = 1; click <= 141; click++)
        {
            kitchen.SendMessage("OnClickPizza");
            signs[click] = kitchen.TEXT_ComboSign.text;
        }
        // The tier rises on clicks 21, 51, 91 and 141.
        Assert.Equal(new[] { "x1", "x2", "x2", "x3", "x3", "x4", "x4", "x5" },
            new[] { signs[20], signs[21], signs[50], signs[51], signs[90], signs[91], signs[140], signs[141] });
        // Each click is scored before the tier rises: clicks 1–21 score 1 each, 22–51 score 2,
        // 52–91 score 3 and 92–141 score 4, which gives 401 in all.
        Assert.Equal(21 + 30 * 2 + 40 * 3 + 50 * 4, Variables.ap);
        Assert.True(kitchen.ANIM_Rays.GetBool("IsIt5?"));

        // One 3.1-second frame takes x5 only down to x4 and clears the rays flag; each 1.1-second
        // frame after it takes off one more tier.
        Frame(kitchen, 3.1f);
        Assert.Equal("x4", kitchen.TEXT_ComboSign.text);
        Assert.False(kitchen.ANIM_Rays.GetBool("IsIt5?"));
        foreach (string sign in new[] { "x3", "x2", "x1" })
        {
            Frame(kitchen, 1.1f);
            Assert.Equal(sign, kitchen.TEXT_ComboSign.text);
        }
        Assert.Equal(0, kitchen.Combo_click);
        Assert.Equal(0, kitchen.ANIM_Combo_sign.parameters["IsCombo"]);
        foreach (var (clicks, sign) in new[] { (51, "x2"), (91, "x3") })
        {
            // Setting the counter one short of 51 or 91 reaches a tier mark with a single click;
            // after a 3.1-second frame the sign must still show that tier.
            kitchen.Combo_click = clicks - 1;
            kitchen.SendMessage("OnClickPizza");
            Frame(kitchen, 3.1f);
            Assert.Equal(sign, kitchen.TEXT_ComboSign.text);
        }
    }

    [Fact]
    public void ClicksReachingTheMarksUnlockAchievements()
    {
        Kitchen kitchen = Program.LoadScene();
        var marks = new[] { (1000L, GPG.achievement_good_start), (50000L, GPG.achievement_50_000_to_go),
            (500000L, GPG.achievement_500_000), (1000000L, GPG.achievement_1_000_000), (1000000000L, GPG.achievement_a_billion) };
        for (int i = 0; i < marks.Length; i++)
        {
            // Starting two below each mark, the first click must unlock nothing new, and the
            // second click reaches the mark and adds exactly one achievement.
            Variables.ap = marks[i].Item1 - 2;
            kitchen.SendMessage("OnClickPizza");
            Assert.Equal(i, PlayGames.achievements.Count);
            kitchen.SendMessage("OnClickPizza");
            Assert.Contains(marks[i].Item2, PlayGames.achievements);
            Assert.Equal(i + 1, PlayGames.achievements.Count);
        }

        // The empty set shows that the reload put a new platform in place and that the offline
        // click unlocked nothing.
        Environment.SetEnvironmentVariable("PLAY_GAMES_OFFLINE", "1");
        kitchen = Program.LoadScene();
        kitchen.SendMessage("OnClickPizza");
        Assert.Empty(PlayGames.achievements);
    }

    [Fact]
    public void ProgressIsSavedReportedAndLoaded()
    {
        Kitchen kitchen = Program.LoadScene();
        kitchen.SendMessage("OnClickPizza");
        // 19.9 seconds of frames saves nothing; the 0.2-second frame brings the total to 20.1
        // seconds, which must save and report the score.
        Frame(kitchen, 19.9f);
        Assert.False(PlayerPrefs.HasKey("STG"));
        Frame(kitchen, 0.2f);
        Assert.Equal("{\"ap\":1,\"ft\":false}", PlayerPrefs.GetString("STG"));
        Assert.Equal(1, PlayGames.bestScores[GPG.leaderboard_best_pizza_clickers]);

        kitchen.SendMessage("OnClickPizza");
        // Pausing and quitting each save at once, without waiting for the timer.
        kitchen.SendMessage("OnApplicationPause", true);
        Assert.Equal("{\"ap\":2,\"ft\":false}", PlayerPrefs.GetString("STG"));
        kitchen.SendMessage("OnClickPizza");
        kitchen.SendMessage("OnApplicationQuit");
        Assert.Equal("{\"ap\":3,\"ft\":false}", PlayerPrefs.GetString("STG"));

        // Clearing the statics before reloading shows that the 3 comes from the saved file, and
        // the saved ft of false keeps the welcome panel closed.
        Variables.ap = 0;
        Variables.FirstTime = true;
        kitchen = Program.LoadScene();
        Assert.Equal("3", kitchen.TEXT_AP.text);
        Assert.False(kitchen.ANIM_WelcomeMessege.GetBool("Show?"));
    }

    [Fact]
    public void WelcomePanelOpensAtTheFirstStartAndOnInfo()
    {
        Kitchen kitchen = Program.LoadScene();
        Assert.True(kitchen.ANIM_WelcomeMessege.GetBool("Show?"));
        kitchen.SendMessage("OkieDokieHide");
        Frame(kitchen, 0.1f);
        Assert.False(kitchen.ANIM_WelcomeMessege.GetBool("Show?"));
        kitchen.SendMessage("OpenInfo");
        Assert.True(kitchen.ANIM_WelcomeMessege.GetBool("Show?"));
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        Kitchen kitchen = Program.LoadScene();
        foreach (string culture in new[] { "ru-RU", "be-BY", "uk-UA", "en-US", "de-DE" })
        {
            // Switching the culture between frames checks that Update picks the texts again;
            // Belarusian and Ukrainian get the Russian texts, and German falls back to English.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            Frame(kitchen, 0.1f);
            bool russian = culture != "en-US" && culture != "de-DE";
            Assert.Equal(russian ? Variables.wt_rus : Variables.wt_eng, kitchen.TEXT_WM.text);
            Assert.Equal(russian ? Variables.exit_rus : Variables.exit_eng, kitchen.TEXT_EXIT_MSG.text);
            Assert.Equal(russian ? Variables.error_mesg_rus : Variables.error_mesg_eng, kitchen.TEXT_ERROR_MSG.text);
        }
    }

    [Fact]
    public void ExitDialogOpensOnEscapeAndQuitsSaving()
    {
        Kitchen kitchen = Program.LoadScene();
        kitchen.SendMessage("OnClickPizza");
        Input.keyDown = KeyCode.Escape;
        Frame(kitchen, 0.1f);
        Input.keyDown = KeyCode.None;
        Assert.True(kitchen.ANIM_Exit.GetBool("show"));
        kitchen.SendMessage("HideExitMessege");
        Assert.False(kitchen.ANIM_Exit.GetBool("show"));
        // No 20-second save has happened yet, but the score of 1 must already be reported.
        Assert.Equal(1, PlayGames.bestScores[GPG.leaderboard_best_pizza_clickers]);

        kitchen.SendMessage("OnClickPizza");
        kitchen.SendMessage("ExitFromApp");
        // Reset by hand, because the constructor does not clear this static flag.
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        Assert.Equal("{\"ap\":2,\"ft\":false}", PlayerPrefs.GetString("STG"));
        Assert.Equal(2, PlayGames.bestScores[GPG.leaderboard_best_pizza_clickers]);
    }

    [Fact]
    public void FailedSignInOpensTheErrorPanel()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_OFFLINE", "1");
        Kitchen kitchen = Program.LoadScene();
        // The panel is open from the failed sign-in during LoadScene. Each pass closes it and then
        // presses a button that must open it again.
        foreach (string button in new[] { "ShowAchievments", "ShowLeaderBoard", "HideExitMessege" })
        {
            Assert.True(kitchen.ANIM_Error.GetBool("show"));
            kitchen.SendMessage("HideErrorMessege");
            Assert.False(kitchen.ANIM_Error.GetBool("show"));
            kitchen.SendMessage(button);
        }
        Assert.True(kitchen.ANIM_Error.GetBool("show"));
    }

    [Fact]
    public void PlayGamesScreensShowAchievementsAndBestScore()
    {
        Kitchen kitchen = Program.LoadScene();
        // 999 plus one click reaches the 1000 mark, so the achievement and a best score of 1000
        // are both expected.
        Variables.ap = 999;
        kitchen.SendMessage("OnClickPizza");
        kitchen.SendMessage("HideExitMessege");
        StringWriter screen = new StringWriter();
        TextWriter console = Console.Out;
        // The Show methods write through Debug.Log to Console, so the output is captured here and
        // the original writer is restored before the asserts.
        Console.SetOut(screen);
        kitchen.SendMessage("ShowAchievments");
        kitchen.SendMessage("ShowLeaderBoard");
        Console.SetOut(console);
        Assert.Contains(GPG.achievement_good_start, screen.ToString());
        Assert.Contains(GPG.leaderboard_best_pizza_clickers + ": 1000", screen.ToString());
    }

    [Fact]
    public void FramesTurnThePizzaTheRaysAndTheSaveIcon()
    {
        Kitchen kitchen = Program.LoadScene();
        // A 2-second frame must leave the pizza at 10°, the rays at −20° and the save icon at
        // −600°, that is 5, −10 and −300 degrees a second.
        Frame(kitchen, 2f);
        Assert.Equal(10f, kitchen.IMG_Pizza.GetComponent<RectTransform>().eulerAngles.z, 3);
        Assert.Equal(-20f, kitchen.IMG_Bg_rays.GetComponent<RectTransform>().eulerAngles.z, 3);
        Assert.Equal(-600f, kitchen.IMG_SaveIcon.GetComponent<RectTransform>().eulerAngles.z, 3);
    }
}
