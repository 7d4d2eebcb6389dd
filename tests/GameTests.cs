/*
 * Drives the example's GameScene through SceneManager.Frame in 0.02-second frames and checks the
 * game by what it leaves in the scene: label text, which objects are active, sprites, and where
 * stone copies stand. Because the scene manager's state is static, the constructor rebuilds the
 * scene for every test. Press holds a key for exactly one frame, Wait runs whole frames, Pile
 * reads one lane's stones by x, and PlayOut keeps a round going while smashing the Oni's lane.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the example's scenes frame by frame; each test starts on a fresh GameScene.
/// </summary>
public class GameTests
{
    const float Step = 0.02f;

    public GameTests()
    {
        Scenes.Register();
        SceneManager.LoadScene("GameScene");
        // One frame so each behaviour's Start runs before the test acts.
        SceneManager.Frame(Step);
    }

    static T Find<T>() where T : Object
    {
        // Single throws unless exactly one active object holds a T, so each lookup also checks
        // there is only one.
        return Object.FindObjectsOfType<T>().Single();
    }

    static void Press(KeyCode key)
    {
        SceneManager.Frame(Step, key);
    }

    static void Wait(float seconds)
    {
        // Frames run while i < seconds / Step, so Wait(2) runs 100 frames and Wait(Step) runs one.
        for (int i = 0; i < seconds / Step; i++)
        {
            SceneManager.Frame(Step);
        }
    }

    // The heights of the stones in a lane (0..4), in the order they were stacked.
    static float[] Pile(int lane)
    {
        // Exact matching works because piles stand at whole x values, -7 for lane 0 up to 5 for
        // lane 4; scene order is creation order, hence stacking order.
        return Object.FindObjectsOfType<GameObject>().Where(o => o.name == "stone" && o.transform.position.x == -7 + 3 * lane)
            .Select(o => o.transform.position.y).ToArray();
    }

    // Smashes the Oni's lane each second, which keeps that pile from filling, while more time is left.
    static void PlayOut(float left)
    {
        // At most 30 rounds of one second and a smash, stopping once the remaining time is at or
        // below left.
        for (int i = 0; i < 30 && Find<GameManager>().GetTime() > left; i++)
        {
            Wait(1);
            Press(KeyCode.Space);
        }
    }

    [Fact]
    public void TitleButtonLoadsTheGameScene()
    {
        SceneManager.LoadScene("StartScene");
        SceneManager.Frame(Step);
        Assert.Empty(Object.FindObjectsOfType<GameManager>());
        Find<Button>().onClick.Invoke();
        Assert.NotNull(Find<GameManager>());
    }

    [Fact]
    public void RoundStartsWithSpaceCountsDownAndShowsTheResult()
    {
        GameManager manager = Find<GameManager>();
        Wait(2);
        Assert.Equal("30.0", manager.time.text);
        Assert.DoesNotContain(Object.FindObjectsOfType<GameObject>(), o => o.name == "stone");
        Press(KeyCode.Space);
        Wait(2);
        Assert.InRange(float.Parse(manager.time.text), 27.9f, 28.1f);
        Press(KeyCode.Space);
        // The second Space smashes the Oni's starting lane, so the final score is expected to be
        // above zero.
        Wait(30);
        Assert.Equal("0.0", manager.time.text);
        Assert.All(new Component[] { manager.text, manager.time, manager.s, manager.score, manager.num, manager.ten }, c => Assert.False(c.gameObject.activeSelf));
        Assert.NotEqual("0", manager.num.text);
        Assert.Equal(manager.num.text + "点", manager.result.text);
        Assert.All(new Component[] { manager.result, manager.toStart, manager.retry }, c => Assert.True(c.gameObject.activeSelf));
        Assert.True(manager.resultBackground.activeSelf);
    }

    [Fact]
    public void KidsStackUpToTenOnlyWhileTheRoundRuns()
    {
        Kid1 kid = Find<Kid1>();
        SpriteRenderer look = kid.GetComponent<SpriteRenderer>();
        Press(KeyCode.Space);
        // Advances one frame at a time, up to 100, until lane 0 gets its first stone, so the
        // sprite is checked just as the kid stacks.
        for (int i = 0; i < 100 && Pile(0).Length == 0; i++)
        {
            Wait(Step);
        }
        Assert.Same(kid.kid2, look.sprite);
        Wait(0.1f);
        Assert.Same(kid.kid2, look.sprite);
        PlayOut(2);
        Wait(3);
        foreach (int lane in new[] { 0, 1, 3, 4 })
        {
            float[] pile = Pile(lane);
            Assert.Equal(10, pile.Length);
            for (int i = 0; i < 10; i++)
            {
                // Lane 0 starts at -4.3, and each stone sits 0.3 higher and each lane 1.5 higher:
                // the tenth stone of lane 1 is at -4.3 + 1.5 + 2.7 = -0.1.
                Assert.Equal(-4.3 + 1.5 * lane + 0.3 * i, pile[i], 3);
            }
        }
        Assert.Same(kid.kid1, look.sprite);
        int left = Pile(2).Length;
        // Lane 2, the Oni's lane, was smashed each second, so its pile is partial; three seconds
        // after the end add nothing.
        Assert.InRange(left, 1, 9);
        Wait(3);
        Assert.Equal(left, Pile(2).Length);
    }

    [Fact]
    public void OniStepsBetweenTheFiveLanesAndStopsAtTheEnds()
    {
        Transform oni = Find<Oni>().transform;
        List<float> seen = new List<float> { oni.position.x };
        foreach (KeyCode key in new[] { KeyCode.S, KeyCode.S, KeyCode.S, KeyCode.W, KeyCode.W, KeyCode.W, KeyCode.W, KeyCode.W })
        {
            Press(key);
            seen.Add(oni.position.x);
        }
        // Each press moves 3 units from 0; the third S and the fifth W find the Oni at an end and
        // change nothing.
        Assert.Equal(new float[] { 0, -3, -6, -6, -3, 0, 3, 6, 6 }, seen);
    }

    [Fact]
    public void SpaceSmashesThePileForPointsButNotAFullOneNorAfterTheTime()
    {
        GameManager manager = Find<GameManager>();
        Press(KeyCode.Space);
        Press(KeyCode.S);
        Wait(2);
        int stones = Pile(1).Length;
        Press(KeyCode.Space);
        Assert.Empty(Pile(1));
        Assert.Equal(0, Find<Stone2>().stones);
        // Points indexed by the stones smashed: 4 stones give 3, 9 give 10.
        Assert.Equal(new[] { 0, 1, 1, 1, 3, 3, 3, 5, 5, 10 }[stones].ToString(), manager.num.text);

        PlayOut(15);
        string score = manager.num.text;
        Press(KeyCode.W);
        // Lane 2 went unsmashed while PlayOut worked lane 1, so it is full, and smashing a full
        // pile must change neither it nor the score.
        Press(KeyCode.Space);
        Assert.Equal(10, Pile(2).Length);
        Assert.Equal(score, manager.num.text);

        Press(KeyCode.S);
        PlayOut(2);
        Wait(3);
        score = manager.num.text;
        stones = Pile(1).Length;
        Press(KeyCode.Space);
        Assert.InRange(stones, 1, 9);
        Assert.Equal(stones, Pile(1).Length);
        Assert.Equal(score, manager.num.text);
    }

    [Fact]
    public void RetryBeginsAFreshRoundAndTheOtherButtonGoesToTheTitle()
    {
        Press(KeyCode.Space);
        Wait(2);
        Press(KeyCode.Space);
        Wait(30);
        Find<GameManager>().retry.onClick.Invoke();
        // One frame after the retry, the round must be back at 30.0 with 0 points and no stones.
        SceneManager.Frame(Step);
        GameManager manager = Find<GameManager>();
        Assert.Equal("30.0", manager.time.text);
        Assert.Equal("0", manager.num.text);
        Assert.DoesNotContain(Object.FindObjectsOfType<GameObject>(), o => o.name == "stone");

        Press(KeyCode.Space);
        Wait(31);
        manager.toStart.onClick.Invoke();
        Assert.NotNull(Find<Start>());
        Assert.Empty(Object.FindObjectsOfType<GameManager>());
    }

    [Theory]
    [InlineData(0, "0")]
    [InlineData(1, "1")]
    [InlineData(3, "1")]
    [InlineData(4, "3")]
    [InlineData(6, "3")]
    [InlineData(7, "5")]
    [InlineData(8, "5")]
    [InlineData(9, "10")]
    [InlineData(10, "0")]
    public void AddScoreGivesPointsByPileSize(int stones, string points)
    {
        GameManager manager = Find<GameManager>();
        // Called directly with no round running; the data map 1 to 3 stones to 1, 4 to 6 to 3, 7
        // and 8 to 5, 9 to 10, and a full 10 to 0.
        manager.AddScore(stones);
        Assert.Equal(points, manager.num.text);
    }
}
