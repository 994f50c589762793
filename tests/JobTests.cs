// One test a job of ../shared/jobs.md, run through the example's scenes and commands, then the
// branches the jobs rest on. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every test. The host's
/// objects, time and quit flag are static and carry over between tests.
/// </summary>
public class JobTests : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public JobTests()
    {
        // A new random folder gives every test an empty store, so stored values start at their
        // defaults.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Console.SetOut(output);
        Program.Start();
    }

    public void Dispose() => Console.SetOut(console);

    static void Do(params string[] commands) => Array.ForEach(commands, Program.Do);
    static GameObject Find(string name) => Program.Find(name, true);
    static string Label(string name) => Find(name).GetComponent<Text>().text;
    static Rigidbody2D Body(string name) => Find(name).GetComponent<Rigidbody2D>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    /// <summary>
    /// Half the view width in world units: camera size 5 times the aspect, 5 * 1080 / 1920 =
    /// 2.8125.
    /// </summary>
    static float WorldX => 5f * Screen.width / Screen.height;

    static void AssertNear(float x, float y, Vector3 v, int digits = 3)
    {
        Assert.Equal(x, v.x, digits);
        Assert.Equal(y, v.y, digits);
    }

    [Fact]
    public void Store_KeepsBestWhenBeaten_AddsTotals_KeepsFlags_AfterRestart()
    {
        // SavBest keeps the larger value, so 5 survives 3, while SavOld keeps the last one, 3.
        // SavGold adds, so 4 + 6 returns 10, and each of the three totals reaches 2 + 2 = 4.
        Settings.SavBest(5);
        Settings.SavBest(3);
        Settings.SavOld(5);
        Settings.SavOld(3);
        Settings.SavGold(4);
        Assert.Equal(10, Settings.SavGold(6));
        Settings.SavTotal(2);
        Settings.SavKnock(2);
        Settings.SavBatl(2);
        Assert.Equal((4, 4, 4), (Settings.SavTotal(2), Settings.SavKnock(2), Settings.SavBatl(2)));
        Settings.SavSelect(2);
        // Hero 0 counts as open without being bought; opening 2 and then 1 leaves 3 closed.
        Assert.True(Settings.OpenOrNotSel(0));
        Assert.False(Settings.OpenOrNotSel(2));
        Settings.OpenSel(2);
        Settings.OpenSel(1);
        Assert.True(Settings.OpenOrNotSel(2) && Settings.OpenOrNotSel(1) && !Settings.OpenOrNotSel(3));
        Assert.False(Settings.noAds());
        Settings.noAds(true);
        Assert.False(Settings.SoundOnOf());
        Settings.SoundOnOf(1);
        // Whatever is kept under the key RB is not the plain string "5", though SavBest reads 5
        // back.
        Assert.NotEqual("5", PlayerPrefs.GetString("RB"));

        string path = Application.persistentDataPath;
        // A different folder makes the store read another file, where no best score exists yet.
        // Going back reloads the first file, as a restart would.
        Application.persistentDataPath = path + "-other";
        Assert.Equal(0, Settings.SavBest());
        Application.persistentDataPath = path;
        Assert.Equal((5, 3, 10, 2), (Settings.SavBest(), Settings.SavOld(), Settings.SavGold(), Settings.SavSelect()));
        Assert.True(Settings.noAds() && Settings.SoundOnOf() && Settings.OpenOrNotSel(2));
        Settings.noAds(false);
        Assert.False(Settings.noAds());
    }

    [Fact]
    public void Menu_ShowsStoredScoresAndSelectedHero()
    {
        Settings.SavBest(7);
        Settings.SavOld(3);
        Settings.SavGold(12);
        Settings.SavSelect(2);
        Do("esc");
        Assert.Equal(("7", "3", "12"), (Label("best"), Label("last"), Label("gold")));
        Assert.Equal("hero2", Find("heroImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Navigation_PlayEscapeReloadMenuExit()
    {
        Do("click play");
        Assert.Equal(1, Scene);
        Do("esc");
        Assert.Equal(0, Scene);
        // Touching the saw pilo0 ends the run and shows the dead menu, whose reload and menu
        // buttons can then be clicked.
        Do("click play", "touch hero pilo0");
        var hero = Find("hero");
        Do("click reload");
        Assert.Equal(1, Scene);
        // The reload destroyed the hero of the earlier load, so it tests false although the
        // reference is kept.
        Assert.False(hero);
        Do("touch hero pilo0", "click menu");
        Assert.Equal(0, Scene);
        Do("click exit");
        Assert.True(Host.quit);
        // quit is static, so it is reset for the tests that follow.
        Host.quit = false;
    }

    [Fact]
    public void Jump_WaitsForFirstTap_ThenEachTapGivesTheSameImpulse()
    {
        Do("click play");
        // The hero stays kinematic until the first tap; after two taps its velocity must be (5,
        // 8.5).
        Assert.True(Body("hero").isKinematic);
        Do("tap", "tap");
        Assert.False(Body("hero").isKinematic);
        AssertNear(5, 8.5f, Body("hero").velocity);
        Assert.Contains("sound: jump", output.ToString());
    }

    [Fact]
    public void Walls_OneOfEachPoolAtTheEdges_SlideOutAndBackAfterASideBounce()
    {
        Do("click play");
        // Asserts that exactly one of the pool's two walls stands within 0.1 of x and 0.25 of y,
        // and returns it.
        Transform Placed(string pool, float x, float y) => Assert.Single(Enumerable.Range(0, 2)
            .Select(i => Find(pool + i).transform), t => Math.Abs(t.position.x - x) < 0.1f && Math.Abs(t.position.y - y) < 0.25f);
        // The wallL pool is expected at the right edge, x = 2.8125 + 0.2 ≈ 3.01, and wallR at the
        // left, so right is whichever wallL wall stands there.
        var right = Placed("wallL", WorldX + 0.2f, 0);
        Placed("wallR", -WorldX - 0.2f, 0);
        Placed("wallT", 0, 5.2f);
        Placed("wallB", 0, -5.2f);
        // A side bounce and five frames must have slid that wall past x ≈ 3.11. Sixty more frames
        // must bring one wall of each pool back to the edges.
        Do("hit hero wallL0 0.5 -0.2", "frames 5");
        Assert.True(right.position.x > WorldX + 0.3f);
        Do("frames 60");
        Placed("wallL", WorldX + 0.2f, 0);
        Placed("wallR", -WorldX - 0.2f, 0);
        Placed("wallT", 0, 5.05f);
        Placed("wallB", 0, -5.05f);
    }

    [Fact]
    public void Bounce_SideScoresAndTurns_TopOrBottomKeepsTheDiagonal()
    {
        // The hit on wallR0, whose pool is at the left edge, counts as a side bounce: score 1,
        // sprite flipped, velocity (-5, 5.5). The following top hit keeps the score at 1 and
        // leaves velocity (-5, 5).
        Do("click play", "tap", "hit hero wallR0 0.5 -0.2");
        Assert.Equal("1", Label("score"));
        Assert.True(Find("hero").GetComponent<SpriteRenderer>().flipX);
        AssertNear(-5, 5.5f, Body("hero").velocity);
        Assert.Contains("sound: wall", output.ToString());

        Do("hit hero wallT0 0.5 0.5");
        Assert.Equal("1", Label("score"));
        AssertNear(-5, 5, Body("hero").velocity);
    }

    [Fact]
    public void Coin_CountsMovesAndSounds()
    {
        // One touch counts 1 coin and moves the coin off (1, 1) to a column x of -2, -1, 0 or 1
        // and a height within ±3.5.
        Do("click play", "touch hero mani");
        Assert.Equal("1", Label("coins"));
        Vector3 coin = Find("mani").transform.position;
        Assert.True(coin.x != 1 || coin.y != 1);
        Assert.Contains(coin.x, new[] { -2f, -1f, 0f, 1f });
        Assert.InRange(coin.y, -3.5f, 3.5f);
        Assert.Contains("sound: bonus", output.ToString());
    }

    [Fact]
    public void Death_ShowsMenuAndSaves_ThenNoCoinAndNoSecondDeath()
    {
        Settings.SavBest(10);
        Settings.SavGold(3);
        // The bounce scores 1 and the coin adds 1 gold before the saw ends the run. The last score
        // 1 is saved, the best 10 stays because it is higher, and gold goes from 3 to 4.
        Do("click play", "hit hero wallR0 0.5 -0.2", "touch hero mani", "touch hero pilo0");
        Assert.True(Find("deadMenu").activeSelf);
        Assert.True(Find("hero").GetComponent<Collider2D>().isTrigger);
        Assert.Equal((1, 10, 4), (Settings.SavOld(), Settings.SavBest(), Settings.SavGold()));

        Do("touch hero mani", "touch hero pilo0");
        Assert.Equal("1", Label("coins"));
        Assert.Equal(4, Settings.SavGold());
    }

    [Fact]
    public void Shop_BuysWithEnoughGold_RefusesWithTooLittle_SelectsAnOpenHero()
    {
        Settings.SavGold(7);
        // The shop entries can be clicked only after the shop button has shown the panel.
        Do("esc", "click shop");
        Assert.Equal(("open", "5"), (Label("price0"), Label("price1")));
        // Hero 2 costs 10 and only 7 gold is held, so nothing is bought and the panel stays open.
        Do("click sh2");
        Assert.Equal((7, false), (Settings.SavGold(), Settings.OpenOrNotSel(2)));
        Assert.True(Find("shopPanel").activeSelf);

        // Hero 1 costs 5, so 7 - 5 leaves 2 gold, and hero 1 is opened, selected and shown in the
        // menu image.
        Do("click sh1");
        Assert.Equal((2, true, 1), (Settings.SavGold(), Settings.OpenOrNotSel(1), Settings.SavSelect()));
        Assert.Equal("hero1", Find("heroImage").GetComponent<Image>().sprite.name);
        Do("click shop");
        Assert.Equal("open", Label("price1"));
        // Hero 0 is already open, so clicking it selects it without charging gold.
        Do("click sh0");
        Assert.Equal((2, 0), (Settings.SavGold(), Settings.SavSelect()));
    }

    [Fact]
    public void HeroSprite_WornInTheGame()
    {
        Settings.SavSelect(1);
        Do("esc", "click play");
        Assert.Equal("hero1", Find("hero").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Sound_ButtonFlipsStateAndMutes_OneKeeperSurvivesSceneLoads()
    {
        // Exactly one SoundSetting exists at the start, and after the scene load the same instance
        // must still be the only one.
        var keeper = Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundSetting>());
        // A set flag means muted: the label reads "sound off", the camera is muted, and a later
        // jump prints no "sound: jump".
        Do("click sound");
        Assert.True(Settings.SoundOnOf());
        Assert.Equal("sound off", Label("soundLabel"));
        Assert.True(Find("camera").GetComponent<AudioSource>().mute);

        Do("click play", "frames 1", "tap");
        Assert.Same(keeper, Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundSetting>()));
        Assert.True(Find("camera").GetComponent<AudioSource>().mute);
        Assert.DoesNotContain("sound: jump", output.ToString());

        Do("esc", "click sound");
        Assert.Equal("sound on", Label("soundLabel"));
        Assert.False(Find("camera").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void Video_Gives10GoldAndReloads()
    {
        // The video reports itself finished at once, so the empty store's 0 gold becomes 10 on the
        // label.
        Do("click video");
        Assert.Equal("10", Label("gold"));
        Assert.Contains("ad: a rewarded video was shown", output.ToString());
    }

    [Fact]
    public void Share_WritesUpperHalfAsPngAndStartsASendIntent()
    {
        Do("click play", "touch hero pilo0", "click share");
        string file = Path.Combine(Application.persistentDataPath, "screenShot.png");
        byte[] png = File.ReadAllBytes(file);
        // A PNG starts with byte 0x89 and the letters PNG. Its header chunk holds the width at
        // byte 16 and the height at byte 20, as big-endian integers.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        int Word(int at) => (png[at] << 24) | (png[at + 1] << 16) | (png[at + 2] << 8) | png[at + 3];
        // Only the upper half of the screen is written: 1080 by 960.
        Assert.Equal((Screen.width, Screen.height / 2), (Word(16), Word(20)));
        // Started is static and keeps intents from earlier tests, so the last one belongs to this
        // test.
        var intent = AndroidJavaObject.Started.Last();
        Assert.Contains("setAction(android.content.Intent.ACTION_SEND)", intent.calls);
        Assert.Contains(intent.calls, c => c.StartsWith("putExtra(android.content.Intent.EXTRA_TEXT, https://"));
        Assert.Contains($"putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri[parse(file://{file})])", intent.calls);
    }

    [Fact]
    public void Obstacles_SpinAndPingPong()
    {
        // The angle is read after one extra frame. Forty more frames at 0.02 s and 100 degrees a
        // second turn the saw back 80 degrees; adding 720 keeps the value positive before the
        // remainder.
        Do("click play", "frames 1");
        float angle = Find("pilo2").transform.eulerAngles.z;
        Do("frames 40");
        // Time.time advances after Update, so the last Update saw one step less than the current
        // value.
        float t = Time.time - Time.deltaTime;
        Assert.Equal((angle - 40 * Time.deltaTime * 100 + 720) % 360, Find("pilo2").transform.eulerAngles.z, 2);
        // pilo0 moves up from -4 by PingPong(5t, 8), and pilo1 moves down from 4 by the same
        // amount.
        Assert.Equal(-4 + Mathf.PingPong(t * 5, 8), Find("pilo0").transform.localPosition.y, 3);
        Assert.Equal(4 - Mathf.PingPong(t * 5, 8), Find("pilo1").transform.localPosition.y, 3);
    }

    [Fact]
    public void Bot_TurnsOnAStenWallWithRandomImpulses()
    {
        // The bot belongs to the menu built by the constructor. A hit on StenRight flips its
        // sprite and gives it an x velocity between -7 and -3 and a y velocity between 3 and 7.
        Do("hit bot StenRight 1 0");
        Vector2 v = Body("bot").velocity;
        Assert.True(Find("bot").GetComponent<SpriteRenderer>().flipX);
        Assert.InRange(-v.x, 3, 7);
        Assert.InRange(v.y, 3, 7);
    }

    [Fact]
    public void Board_ScaledToScreen_CellsInColumns()
    {
        Do("click play");
        // Screen.width / 46 is integer division, so 1080 / 46 = 23, and each cell is a quarter of
        // that, 5.75.
        Assert.Equal(Screen.width / 46, Find("board").transform.localScale.x);
        Assert.Equal(Screen.width / 46 / 4f, Find("cell").transform.localScale.x, 3);
        // Clones are picked by their "(Clone)" name, which leaves the template "cell" out.
        var cells = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "cell(Clone)").Select(t => t.position).ToList();
        // Four columns and four rows, 1.3 apart and centred on 0.
        var steps = new[] { -1.95, -0.65, 0.65, 1.95 };
        Assert.Equal(steps, cells.Select(p => Math.Round(p.x, 2)).Distinct().OrderBy(x => x));
        Assert.Equal(steps, cells.Select(p => Math.Round(p.y, 2)).Distinct().OrderBy(y => y));
    }
}
