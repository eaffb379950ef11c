/*
 * Drives the game as a player would: each test opens a scene by build index with Program.Open,
 * feeds lines to Program.Do and reads the scene's objects, texts and saved ints. Build index 2 is
 * Level1, with Food and Hammer props, and 3 is Level2, the last. Tap turns a world position into
 * screen pixels, and ClearProps taps the matching tool and then each prop, one frame per tap.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests share one class and run one after another.
public class GameTests
{
    static GameManager Manager => Program.manager;
    static GameObject[] Props() => GameObject.FindGameObjectsWithTag("Prop");
    static string MenuText() => Manager.menuText.GetComponent<Text>().text;
    static string SceneName() => SceneManager.GetActiveScene().name;

    static void Tap(GameObject o)
    {
        Vector3 p = o.transform.position;
        // With the camera at the origin 1920 pixels span 10 units, so one unit is 192 pixels
        // around the centre 540 960: a prop at (0, 2) is tapped at 540 1344.
        Program.Do($"tap {(int)(540 + p.x * 192)} {(int)(960 + p.y * 192)}");
    }

    static void TapTool(Tool.ToolType type)
    {
        Tap(GameObject.FindGameObjectsWithTag("Tool").First(t => t.GetComponent<Tool>().Tipo == type));
    }

    static void ClearProps()
    {
        foreach (GameObject prop in Props())
        {
            // Relies on each PropType sharing its number with the tool that clears it; Props() is
            // read once, so cleared props stay in the loop.
            TapTool((Tool.ToolType)prop.GetComponent<Prop>().Tipo);
            Tap(prop);
            Assert.False(prop.activeSelf);
        }
    }

    [Fact]
    public void LevelTimerCountsDownThenFails()
    {
        Program.Open(2);
        Program.Do("wait 0.1");
        Assert.StartsWith("Time Left: 9.", Manager.TimerText.text);
        Program.Do("wait 10");
        Assert.True(Manager.menu.activeSelf);
        Assert.Equal("Level failed", MenuText());
        Assert.False(Manager.nextButton.activeSelf);
    }

    /// <summary>
    /// Clearing Level1 is expected to save 3 and clearing Level2, the last scene, to save 0.
    /// </summary>
    [Theory]
    [InlineData(2, 3)]
    [InlineData(3, 0)]
    public void ClearingEveryPropWinsAndSavesTheNextLevel(int level, int next)
    {
        Program.Open(level);
        ClearProps();
        Assert.Equal("You won!", MenuText());
        Assert.Equal(next, PlayerPrefs.GetInt("LevelReached"));
    }

    [Fact]
    public void WrongToolFailsTheLevel()
    {
        Program.Open(2);
        TapTool(Tool.ToolType.Hammer);
        Tap(Props().First(p => p.GetComponent<Prop>().Tipo == Prop.PropType.Food));
        Assert.Equal("Level failed", MenuText());
        ClearProps();
        Assert.Equal("Level failed", MenuText());
    }

    [Fact]
    public void TapWithoutToolOrOnEmptySpaceChangesNothing()
    {
        Program.Open(2);
        Tap(Props()[0]);
        // Screen y 1800 is world y 4.375, above the top prop and clear of the walls at x -2.5 and
        // 2.5.
        Program.Do("tap 540 1800");
        Assert.Equal(2, Props().Length);
        Assert.False(Manager.menu.activeSelf);
    }

    [Fact]
    public void MenuButtonsOpenTheirScenes()
    {
        PlayerPrefs.SetInt("LevelReached", 3);
        Program.Open(0);
        Program.Do("press NewGame");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelReached"));
        Assert.Equal("Loading", SceneName());
        Program.Open(3);
        Program.Do("wait 2");
        // Replay must rebuild Level2, so the hidden prop is back and all three count.
        Props()[0].SetActive(false);
        Program.Do("press Replay");
        Program.Do("wait 0.1");
        Assert.Equal(("Level2", 3), (SceneName(), Props().Length));
        Assert.StartsWith("Time Left: 9.", Manager.TimerText.text);
        Program.Do("press Nextlevel");
        Assert.Equal("Loading", SceneName());
        Program.Open(2);
        Program.Do("press Quit");
        Assert.Equal("Menu", SceneName());
    }

    [Theory]
    [InlineData(3, "Level2")]
    [InlineData(0, "Level1")]
    public void LoadingShowsAPhraseThenOpensTheSavedLevel(int levelReached, string level)
    {
        PlayerPrefs.SetInt("LevelReached", levelReached);
        Program.Open(1);
        Program.Do("wait 0.1");
        // The Loading scene adds its Loading object first, and tag lookups keep creation order, so
        // it is the first untagged object.
        Loading loading = GameObject.FindGameObjectsWithTag("Untagged")[0].GetComponent<Loading>();
        Assert.Contains(loading.phraseText.text, loading.frasi);
        Program.Do("wait 3");
        Assert.Equal(level, SceneName());
    }

    [Fact]
    public void PropWalksLeftThenTurnsWhenItsTimerRunsOut()
    {
        Program.Open(2);
        Prop prop = Props()[0].GetComponent<Prop>();
        Program.Do("wait 0.1");
        prop.transform.position = new Vector3(1, 2, 0);
        Program.Do("wait 0.5");
        Assert.Equal(1 - 0.5f * prop.speed, prop.transform.position.x, 3);
        // The first frame set the timer to 1 to 2 seconds.
        int frames = 18;
        // The 3 frames of wait 0.1 and 15 of wait 0.5 make 18 so far; each wait 0.03 rounds to one
        // frame, so a timer of 1 to 2 seconds should end between frames 30 and 60.
        for (; prop.GetComponent<SpriteRenderer>().flipX && frames < 90; frames++)
        {
            Program.Do("wait 0.03");
        }
        Assert.InRange(frames, 30, 63);
        float x = prop.transform.position.x;
        Program.Do("wait 0.1");
        Assert.True(prop.transform.position.x > x);
    }

    [Theory]
    [InlineData(-2.3f)]
    [InlineData(2.3f)]
    public void PropTurnsOnTouchingEitherWall(float x)
    {
        Program.Open(2);
        Prop prop = Props()[0].GetComponent<Prop>();
        prop.transform.position = new Vector3(x, 2, 0);
        // 0.07 s rounds to 2 frames; at x -2.3 or 2.3 the prop's box overlaps a wall, the left one
        // as a trigger and the right one as a collision.
        Program.Do("wait 0.07");
        Assert.False(prop.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void DragPlacesTheHandMirroredAroundTheCentre()
    {
        Program.Open(2);
        Program.Do("drag 810 960");
        Assert.Equal(new Vector3(-0.5f, 0, 0), Program.hand.transform.position);
    }
}
