/*
 * Plays the scenes the way a player would, through Program's Step, Click and Wait and through
 * Input, and asserts on scene names, the games' static flags and what is active or written on
 * screen. xUnit makes a new instance for each test, so the constructor registers the scenes and
 * zeroes the horizontal axis each time. Engine's lists, Input and the scripts' static fields still
 * carry over between tests, which is why most tests load Title Scene first and parallel runs are
 * switched off. Load, Click and Press each end with one frame, so every assertion sees the state
 * after the scripts have updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the stand-in's frames, keys, axis and clicks, as the example does,
/// and reads what the screen shows.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Hub buttons in game order. After the first i + 1 games are cleared, only buttons.Skip(i + 2)
    /// should show, so one clear leaves ButtonYasai, ButtonNazo and ButtonOkane.
    /// </summary>
    static readonly string[] buttons = { "ButtonRule", "ButtonGomi", "ButtonYasai", "ButtonNazo", "ButtonOkane" };
    /// <summary>
    /// Indexed by Kind(), so answers[Kind()] is right and answers[(Kind() + 1) % 3] is always
    /// wrong.
    /// </summary>
    static readonly string[] answers = { "PushButtonFire", "PushButtonNofire", "PushButtonShigen" };
    static readonly string[] feedback = { "excellent", "great", "miss" };
    static readonly string[] characters = { "ningin", "daikon", "tamanegi" };
    /// <summary>
    /// The value of each money kind, keyed by layer name; the result text shows a total divided by
    /// 10000.
    /// </summary>
    static readonly Dictionary<string, int> money = new Dictionary<string, int> {
        ["douCoin"] = 10000, ["silverCoin"] = 30000, ["goldCoin"] = 50000,
        ["douSatu"] = 100000, ["silverSatu"] = 300000, ["goldSatu"] = 500000,
    };
    const string NO_MONEY = "お金が足りません！！";

    /// <summary>
    /// Re-registering only overwrites the same scene entries, and the axis is reset because Input
    /// keeps it from the last test.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        Input.SetAxis("Horizontal", 0.0f);
    }

    [Fact]
    public void TitleClearsTheFlagsAndStartOpensTheHub()
    {
        // All flags start true, so the assertion shows that the title scene clears them rather
        // than that they were never set.
        GomidasiManager.GomiGame = SliderController.YasaiGame = NazoManager.NazoGame = OkaneManager.OkaneGame = OkaneManager.car = true;
        Load("Title Scene");
        Click("PushStartButton");
        Assert.Equal("Game Scene", Engine.sceneName);
        Assert.False(GomidasiManager.GomiGame || SliderController.YasaiGame || NazoManager.NazoGame || OkaneManager.OkaneGame || OkaneManager.car);
    }

    [Fact]
    public void HubWalksTheWallsAndEachButtonOpensItsGame()
    {
        Load("Title Scene");
        Load("Game Scene");
        Transform walls = Scenes.Find("panelWalls").transform;
        // Each Right click moves the walls 1000 further left, wrapping from -3000 back to 0; a
        // Left click from 0 wraps to -3000.
        foreach (float x in new[] { -1000.0f, -2000.0f, -3000.0f, 0.0f })
        {
            Click("PushButtonRight");
            Assert.Equal(x, walls.localPosition.x);
        }
        Click("PopButtonLeft");
        Assert.Equal(-3000.0f, walls.localPosition.x);
        Click("PushButtonRule");
        Assert.False(OnScreen("ButtonRule"));
        foreach (var (button, scene) in new[] { ("PushButtonGomi", "Gomi Scene"), ("PopButtonTasai", "Yasai Scene"), ("PushButtonNazo", "Nazo Scene"), ("PushButtonKane", "Okane Scene") })
        {
            Load("Game Scene");
            Click(button);
            Assert.Equal(scene, Engine.sceneName);
        }
    }

    [Fact]
    public void HubHidesEachClearedGameAndEndsWhenAllFourAre()
    {
        Load("Title Scene");
        // The flags as each game leaves them when it is cleared.
        Action[] clears = {
            () => GomidasiManager.GomiGame = true, () => SliderController.YasaiGame = true,
            () => NazoManager.NazoGame = true, () => OkaneManager.OkaneGame = true,
        };
        // The fourth clear stays out of the loop because it sends the hub to End Scene instead of
        // showing no buttons.
        for (int i = 0; i < 3; i++)
        {
            clears[i]();
            Load("Game Scene");
            Assert.Equal(buttons.Skip(i + 2), buttons.Where(OnScreen));
        }
        clears[3]();
        Load("Game Scene");
        Assert.Equal("End Scene", Engine.sceneName);
    }

    [Fact]
    public void EndReturnsToTheTitle()
    {
        Load("End Scene");
        Click("PushButtonTitle");
        Assert.Equal("Title Scene", Engine.sceneName);
    }

    [Fact]
    public void SortingClearsWithNineOfFifteenRight()
    {
        Load("Title Scene");
        Load("Gomi Scene");
        // 8 of 15 fails and 9 of 15 clears, which puts the pass mark at nine.
        PlayGomi(8);
        Assert.Equal("あなたは15問中8問正解でした！！", Text("resultText"));
        Assert.True(OnScreen("again"));
        Assert.False(OnScreen("toStage") || GomidasiManager.GomiGame);
        Click("PushButtonAgain");
        PlayGomi(9);
        Assert.Equal("あなたは15問中9問正解でした！！", Text("resultText"));
        Assert.True(OnScreen("toStage") && GomidasiManager.GomiGame);
        Assert.False(OnScreen("again"));
        Click("PushButtonToStage");
        Assert.Equal("Game Scene", Engine.sceneName);
    }

    [Fact]
    public void SortingWaitsForTheRuleAndTakesOneAnswerAnItem()
    {
        Load("Title Scene");
        Load("Gomi Scene");
        // While the rule is still open, a press shows no item.
        Press();
        Assert.False(OnScreen("Picture"));
        Click("PushButtonRule");
        for (int i = 0; i < 15; i++)
        {
            // Each item gets two presses and two answers, the second answer wrong. Ending on 15 of
            // 15 shows that neither the extra press nor the second answer moved on or counted.
            Press();
            Press();
            Click(answers[Kind()]);
            Click(answers[(Kind() + 1) % 3]);
        }
        Assert.False(OnScreen("result"));
        Press();
        Assert.Equal("あなたは15問中15問正解でした！！", Text("resultText"));
    }

    [Fact]
    public void VegetablesScoreNineStopsAndClearOverForty()
    {
        Load("Title Scene");
        Load("Yasai Scene");
        // Stops at 74, 76 and 78 give excellent; 70, 72 and 80 give great; 50, 68, 82 and 100 give
        // miss. The totals fit 10 points an excellent and 5 a great: 2 × 10 + 4 × 5 = 40 fails,
        // and 4 × 10 + 5 = 45 clears.
        Assert.Equal(new[] { "excellent", "excellent", "great", "great", "great", "great", "miss", "miss", "miss" },
            PlayYasai(74, 78, 72, 70, 80, 80, 82, 68, 100));
        Assert.Equal("あなたは90点満点中...40点でした！", Text("resultText"));
        Assert.True(OnScreen("notClear") && OnScreen("ButtonAgain"));
        Assert.False(OnScreen("clear") || SliderController.YasaiGame);
        Click("PushButtonAgain");
        Assert.Equal(new[] { "excellent", "excellent", "excellent", "excellent", "great", "miss", "miss", "miss", "miss" },
            PlayYasai(76, 76, 76, 76, 72, 50, 50, 50, 50));
        Assert.Equal("あなたは90点満点中...45点でした！", Text("resultText"));
        Assert.True(OnScreen("clear") && SliderController.YasaiGame);
        Assert.False(OnScreen("notClear") || OnScreen("ButtonAgain"));
        Click("PushButtonResult");
        Assert.Equal("Game Scene", Engine.sceneName);
    }

    [Fact]
    public void BathroomOpensStepByStepAndClearsWithThePassword()
    {
        Load("Title Scene");
        Load("Nazo Scene");
        Click("PushButtonRule");
        // The curtain stays shut through two Reg1 and two Reg2 clicks and opens on the Reg3 click,
        // when the lamps read buttonPicture[2], [3] and [4].
        foreach (string lamp in new[] { "PushButtonReg1", "PushButtonReg1", "PushButtonReg2", "PushButtonReg2" })
        {
            Click(lamp);
            Assert.True(OnScreen("Katen"));
        }
        Click("PushButtonReg3");
        Assert.Equal(new[] { "buttonPicture[2]", "buttonPicture[3]", "buttonPicture[4]" }, Lamps());
        Assert.False(OnScreen("Katen"));
        Assert.Equal("カーテンが開いた", Text("buttonMessageText"));
        // The first detergent click shows the door and sets a message; a second click sets
        // another.
        Click("PushButtonSenzai");
        Assert.True(OnScreen("door"));
        Assert.Equal("自然由来の洗剤にすれば環境保全に取り組めそうだ　風呂場のカギを手に入れた", Text("buttonMessageText"));
        Click("PushButtonSenzai");
        Assert.Equal("洗剤の裏に「42で２６タメ6」と書いてある", Text("buttonMessageText"));
        Click("PushButtonDoor");
        Assert.Equal(-2000.0f, Scenes.Find("panelWalls").transform.localPosition.x);
        // From 35, eight Ups make 43, where the bath button fails; one Down makes 42, where the
        // next bath click fills the bath.
        foreach (string button in new[] { "PushButtonOndoUp", "PushButtonOndoUp", "PushButtonOndoUp", "PushButtonOndoUp", "PushButtonOndoUp",
                "PushButtonOndoUp", "PushButtonOndoUp", "PushButtonOndoUp", "PushButtonHuroZido", "PushButtonOndoDown" })
        {
            Click(button);
        }
        Assert.Equal("風呂の温度が違うようだ", Text("buttonMessageText"));
        Assert.False(OnScreen("huroYu"));
        Click("PushButtonHuroZido");
        Assert.Equal("42", Text("buttonMessageOndo"));
        Assert.True(OnScreen("huroYu"));
        Submit("3107");
        Assert.True(OnScreen("Goal") && NazoManager.NazoGame);
        Click("PushButtonGoal");
        Assert.Equal("Game Scene", Engine.sceneName);
    }

    [Fact]
    public void BathroomLampsWrapAndOnlyThePasswordClears()
    {
        Load("Title Scene");
        Load("Nazo Scene");
        for (int i = 0; i < 5; i++)
        {
            Click("PushButtonReg1");
        }
        // Five clicks bring the first lamp back round to buttonPicture[0].
        Assert.Equal("buttonPicture[0]", Lamps()[0]);
        // A wrong password and an empty one both leave the goal hidden and the flag false.
        foreach (string password in new[] { "1234", "" })
        {
            Submit(password);
            Assert.False(OnScreen("Goal") || NazoManager.NazoGame);
        }
    }

    [Fact]
    public void MoneyFallsAfterTheRuleAndCatchingItAddsItsValue()
    {
        Load("Title Scene");
        Load("Okane Scene");
        Transform player = Scenes.Find("Player").transform;
        Input.SetAxis("Horizontal", 1.0f);
        // Sixty frames at full right move the player from x 0 to 25, a speed of 25 units a second,
        // which Reachable relies on.
        Program.Wait(1.0f);
        Assert.Equal(25.0f, player.position.x, 2);
        Input.SetAxis("Horizontal", 0.0f);
        // With the rule still open, no money falls and the clock stays at 30.
        Program.Wait(2.0f);
        Assert.Empty(Money());
        Assert.Equal(30.0f, Scenes.Find("TimeController").GetComponent<TimeController>().displayTime);
        Click("PushButtonRule");
        // One OkaneInterval after the rule closes, exactly one coin is out.
        Program.Wait(1.0f);
        GameObject okane = Money().Single();
        // Steers under the coin until catching it destroys it; Destroy takes it out of
        // Engine.objects at the end of that frame.
        while (Engine.objects.Contains(okane))
        {
            Input.SetAxis("Horizontal", Math.Sign(okane.transform.position.x - player.position.x));
            Program.Step();
        }
        Program.Step();
        Assert.Equal((money[LayerMask.LayerToName(okane.layer)] / 10000).ToString(), Text("resultText"));
    }

    [Fact]
    public void AllSixKindsOfMoneyFall()
    {
        var kinds = new HashSet<string>();
        // Drops are random, so up to ten full rounds are played until all six kinds have been
        // seen; a round ends when Kaimono shows.
        for (int run = 0; run < 10 && kinds.Count < 6; run++)
        {
            Load("Okane Scene");
            Click("PushButtonRule");
            while (!OnScreen("Kaimono"))
            {
                kinds.UnionWith(Money().Select(o => LayerMask.LayerToName(o.layer)));
                Program.Step();
            }
        }
        Assert.Equal(money.Keys.OrderBy(k => k), kinds.OrderBy(k => k));
    }

    [Fact]
    public void ShopSellsOnlyWhatTheMoneyBuys()
    {
        Load("Title Scene");
        PlayOkane(0);
        Click("PushButtonBuySolor");
        Assert.Equal(NO_MONEY, Text("buttonMessageText"));
        Click("PushButtonMassage");
        Click("PushButtonBuyCar");
        Assert.True(OnScreen("buttonMessage"));
        Assert.Equal(NO_MONEY, Text("buttonMessageText"));
        Assert.False(OnScreen("buySolor") || OnScreen("buyCar"));

        // Catches until the total reaches the solar price and then dodges, so the solar purchase
        // succeeds and leaves total - SOLOR.
        int total = PlayOkane(OkaneManager.SOLOR);
        Click("PushButtonBuyCar");
        Assert.Equal(NO_MONEY, Text("buttonMessageText"));
        Click("PushButtonMassage");
        Click("PushButtonBuySolor");
        Assert.True(OnScreen("buySolor"));
        Assert.False(OnScreen("buttonSolor") || OnScreen("buttonMessage"));
        Assert.Equal(((total - OkaneManager.SOLOR) / 10000).ToString(), Text("resultText"));

        // Catches everything, for up to forty rounds, until the total is above the car's price.
        for (int run = 0; run < 40 && total <= OkaneManager.CAR; run++)
        {
            total = PlayOkane(int.MaxValue);
        }
        // With enough money for the car, the solar button only shows a message and buys nothing.
        Click("PushButtonBuySolor");
        Assert.Equal("これ以上に高い買い物ができるみたいだ", Text("buttonMessageText"));
        Assert.False(OnScreen("buySolor"));
        Click("PushButtonBuyCar");
        Assert.True(OnScreen("buyCar") && OkaneManager.car);
        Assert.False(OnScreen("buttonCar"));
        Assert.Equal(((total - OkaneManager.CAR) / 10000).ToString(), Text("resultText"));
        Click("PushButtonHome");
        Assert.Equal("Game Scene", Engine.sceneName);
        // After the car is bought, the hub swaps EngineCar for DenkiCar and drops the money game's
        // button.
        Assert.True(OnScreen("DenkiCar") && OkaneManager.OkaneGame);
        Assert.False(OnScreen("EngineCar") || OnScreen("ButtonOkane"));
    }

    // Closes the rule and answers fifteen items, the first `right` of them as their sprite asks.
    static void PlayGomi(int right)
    {
        Click("PushButtonRule");
        for (int i = 0; i < 15; i++)
        {
            Press();
            // Adding 1 before the modulo picks the next answer along, which is always a wrong one.
            Click(answers[(Kind() + (i < right ? 0 : 1)) % 3]);
            // Exactly one feedback shows: miss for a wrong answer, great for the first six right
            // ones, excellent for the rest.
            Assert.Equal(new[] { i >= right ? "miss" : i < 6 ? "great" : "excellent" }, feedback.Where(OnScreen));
        }
        Press();
    }

    // The kind of item that the picture shows: 0 fire, 1 noFire, 2 shigen.
    static int Kind()
    {
        string sprite = Scenes.Find("Picture").GetComponent<Image>().sprite.name;
        return sprite.StartsWith("fire") ? 0 : sprite.StartsWith("noFire") ? 1 : 2;
    }

    // Closes the rule and stops the slider at each of nine values as it passes, taking Next after
    // each three; returns the feedback of each stop.
    static List<string> PlayYasai(params int[] values)
    {
        Click("PushButtonRule");
        Slider slider = Scenes.Find("slider").GetComponent<Slider>();
        var shown = new List<string>();
        for (int i = 0; i < 9; i++)
        {
            // ningin is shown for stops 0 to 2, daikon for 3 to 5 and tamanegi for 6 to 8.
            Assert.Equal(new[] { characters[i / 3] }, characters.Where(OnScreen));
            for (int frame = 0; slider.value != values[i]; frame++)
            {
                // Caps the wait at 200 frames, so a slider that never lands on the value fails the
                // test instead of looping forever.
                Assert.True(frame < 200);
                Program.Step();
            }
            Press();
            // After the press and one more frame the value must be unchanged, which shows the
            // slider has stopped.
            Program.Step();
            Assert.Equal(values[i], slider.value);
            shown.AddRange(feedback.Where(OnScreen));
            Press();
            // After the third stop of each character but the last, one more press clears the
            // feedback before Next.
            if (i % 3 == 2 && i < 8)
            {
                Press();
                Assert.DoesNotContain(feedback, OnScreen);
                Click("PushButtonNext");
            }
        }
        return shown;
    }

    // Plays the money game until the shop shows: catches money while the total is under `enough`,
    // and dodges it after that. Returns the total.
    static int PlayOkane(int enough)
    {
        Load("Okane Scene");
        Click("PushButtonRule");
        Transform player = Scenes.Find("Player").transform;
        while (!OnScreen("Kaimono"))
        {
            bool catching = Total() < enough;
            Vector3 me = player.position;
            // Candidates are coins still higher than the player's y minus 8, the vertical reach of
            // a catch. While catching, only coins that Reachable says can be got under count. The
            // lowest, which arrives first, is taken.
            GameObject next = Money().Where(o => o.transform.position.y > me.y - 8.0f && (!catching || Reachable(o, me)))
                .OrderBy(o => o.transform.position.y).FirstOrDefault();
            float target = me.x;
            if (next != null)
            {
                float x = next.transform.position.x;
                // While dodging, a coin within 16 across, wider than the 13 a catch needs, sends
                // the player 16 beyond it, or to its other side if that would leave the range of
                // ±60.
                float away = me.x >= x ? 16.0f : -16.0f;
                if (catching)
                {
                    target = x;
                }
                else if (Math.Abs(x - me.x) < 16.0f)
                {
                    target = Math.Abs(x + away) <= 60.0f ? x + away : x - away;
                }
            }
            // Stopping within half a unit of the target keeps the player from overshooting back
            // and forth across it.
            Input.SetAxis("Horizontal", Math.Abs(target - me.x) < 0.5f ? 0.0f : Math.Sign(target - me.x));
            Program.Step();
        }
        Input.SetAxis("Horizontal", 0.0f);
        Assert.Empty(Money());
        return Total();
    }

    // Whether the player, at 25 units a second, gets under money falling from 70 before it passes.
    static bool Reachable(GameObject okane, Vector3 me)
    {
        Vector3 p = okane.transform.position;
        // From rest at y 70 under gravity 9.81, a coin is at 70 - 4.905 t², so t = sqrt((70 - y) /
        // 4.905), and the difference is the time left before it reaches the player's height. With
        // the player at -40 and the coin at 70 that is sqrt(110 / 4.905) ≈ 4.74 s, room for about
        // 118 units beyond the 13 of overlap.
        double seconds = Math.Sqrt((70.0 - me.y) / 4.905) - Math.Sqrt((70.0 - p.y) / 4.905);
        return Math.Abs(p.x - me.x) - 13.0 <= 25.0 * seconds;
    }

    /// <summary>
    /// The text holds the total in units of 10000.
    /// </summary>
    static int Total() => int.Parse(Text("resultText")) * 10000;

    /// <summary>
    /// Instantiate names clones with (Clone); the list is copied so that later frames do not change
    /// it.
    /// </summary>
    static IEnumerable<GameObject> Money() => Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();

    static string[] Lamps() => Enumerable.Range(0, 3).Select(i => Scenes.Find("buttonReg[" + i + "]").GetComponent<Image>().sprite?.name).ToArray();

    static void Submit(string password)
    {
        Scenes.Find("inputField").GetComponent<InputField>().text = password;
        Click("SubmitPW");
    }

    static void Load(string scene)
    {
        // Engine.LoadScene loads at once, and this frame then runs Start, whereas
        // SceneManager.LoadScene waits for the end of a frame.
        Engine.LoadScene(scene);
        Program.Step();
    }

    static void Click(string method)
    {
        Program.Click(method);
        Program.Step();
    }

    static void Press()
    {
        // Input reports a press as down only in the frame after it, and this Step runs that frame.
        Input.PressKey(KeyCode.Space);
        Program.Step();
    }

    static bool OnScreen(string name) => Scenes.Find(name).activeInHierarchy;

    static string Text(string name) => Scenes.Find(name).GetComponent<Text>().text;
}
