/*
 * Drives a new Game through typed commands and checks its printed lines and object state. Each
 * test's constructor points the console at a StringWriter before building the game. From then on,
 * Type returns all output so far and Count counts a text in it. Every frame advances 0.02 seconds,
 * so "wait 1" runs 50 frames.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so these run one at a time, each on a new game.
public class GameTests
{
    readonly StringWriter output = new StringWriter();
    readonly Game game;

    public GameTests()
    {
        // Redirected before the Game exists so that the menu's load line is captured too.
        Console.SetOut(output);
        game = new Game();
    }

    string Type(params string[] lines)
    {
        foreach (var line in lines)
            game.Type(line);
        // The whole output since the test began, not only what these lines printed.
        return output.ToString();
    }

    int Count(string text)
    {
        // Escaped so that parentheses and dots in the text match literally.
        return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    }

    [Fact]
    public void ReturnOnTheMenuLoadsTheFirstLevel()
    {
        Assert.Contains("SceneManager: load Livello2 (1)", Type("press Return"));
        // The load asked in the previous frame takes effect only now, at the start of this frame.
        Type("wait 0.02");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapeQuitsAndEndsTheProgram()
    {
        // "press escape" asks to quit, so Main stops reading before "press Return" and no level is
        // ever loaded.
        Console.SetIn(new StringReader("press escape\npress Return\n"));
        Game.Main();
        Assert.Contains("Application: quit", output.ToString());
        Assert.DoesNotContain("Livello2", output.ToString());
    }

    [Fact]
    public void FullAxesWalkAndTurnTheWayOfTheCameraButHalfAxesDoNot()
    {
        // The level is built in the first of the 50 frames, and the player then covers about 5
        // units in the one second.
        Type("press Return", "axis Vertical 1", "wait 1");
        Assert.InRange(game.player.transform.position.z, 5f, 5.2f);
        Type("axis Vertical 0", "axis Horizontal 1", "wait 1");
        Assert.InRange(game.player.transform.eulerAngles.y, 89f, 91f);
        Assert.InRange(game.player.transform.position.x, 4f, 5.2f);
        var before = game.player.transform.position;
        // A half-deflected axis leaves the player exactly where it was.
        Type("axis Horizontal 0.5", "wait 1");
        Assert.Equal(before, game.player.transform.position);
    }

    [Fact]
    public void JumpWorksOnlyFromTheGround()
    {
        Type("press Return", "press Jump", "wait 0.02");
        var body = game.player.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0, 6, 0), body.velocity);
        // A press in a frame that no physics step follows still jumps at the next step.
        body.velocity = new Vector3(0, 0, 0);
        // Runs Update with Jump down but no FixedUpdate, so the jump can only happen at the next
        // step.
        Input.down.Add("Jump");
        game.player.SendMessage("Update");
        Input.down.Clear();
        Type("wait 0.02");
        Assert.Equal(new Vector3(0, 6, 0), body.velocity);
        body.velocity = new Vector3(0, 0, 0);
        // Lifts the ground checker above the plane y = 0, the only ground Physics.CheckSphere
        // knows.
        game.player.GetComponent<PlayerController>().groundChecker.position = new Vector3(0, 1, 0);
        Type("wait 0.02", "press Jump", "wait 0.02");
        Assert.Equal(new Vector3(0, 0, 0), body.velocity);
    }

    [Fact]
    public void NextLevelTriggerLoadsTheNextBuildIndex()
    {
        Assert.Contains("SceneManager: load Livello3 (2)", Type("press Return", "enter nextlevel"));
    }

    [Fact]
    public void ButtonsSoundButAreIgnoredBeforeTheDoorArmsThem()
    {
        Type("press Return", "enter pulsante1", "enter pulsante3", "enter pulsante2");
        Assert.All(new[] { 1, 2, 3 }, n => Assert.Equal(1, Count("pulsante" + n + ": sound")));
        Assert.Equal(0, Count("Player: sound"));
        // The three buttons each sound once, but without the door pressed first the sequence stays
        // at 0.
        Assert.Equal(0, game.player.GetComponent<Sequenza>().sequenza);
    }

    [Fact]
    public void DoorButtonSoundsOnceThenTwiceThenGoesAfterSevenSeconds()
    {
        Type("press Return", "enter porta");
        Assert.Equal(1, Count("porta: sound"));
        Type("enter porta");
        Assert.Equal(3, Count("porta: sound"));
        Assert.DoesNotContain("porta: deactivated", Type("wait 6.9"));
        // Seven seconds after the second press the door button is inactive, so Frame finds nothing
        // to trigger.
        Assert.Contains("nothing tagged porta here", Type("wait 0.1", "enter porta"));
        Assert.Equal(3, Count("porta: sound"));
    }

    [Theory]
    [InlineData("", "1 2 3")]
    [InlineData("enter nextlevel", "1 2 3 4")]
    [InlineData("enter nextlevel,enter nextlevel", "1 2 3 4 2 1")]
    public void ButtonsInTheLevelsOrderPushTheDoor(string toLevel, string order)
    {
        Type("press Return");
        // An empty string gives no lines, and "enter nextlevel" moves up one level each time.
        Type(toLevel.Split(',', StringSplitOptions.RemoveEmptyEntries));
        Type("enter porta");
        var buttons = order.Split(' ');
        for (int n = 0; n < buttons.Length; n++)
            Type("stay portatrigger", "enter pulsante" + buttons[n]);
        Assert.Equal(0, Count("door: force"));
        Type("stay portatrigger");
        var door = SceneManager.objects.Find(o => o.name == "door").GetComponent<Rigidbody>();
        Assert.Equal((-3000f, 0f, 0f), (door.velocity.x, door.velocity.y, door.velocity.z));
        Assert.Equal(0, Count("Player: sound"));
    }

    [Fact]
    public void WrongButtonsCountMistakesAndTwoFreezeThePlayerThenReloadOnce()
    {
        Type("press Return", "enter porta", "enter pulsante1", "enter pulsante3");
        var sequenza = game.player.GetComponent<Sequenza>();
        Assert.Equal((1, 0), (sequenza.errori, sequenza.sequenza));
        Type("enter pulsante1");
        Assert.Equal(0, sequenza.sequenza);
        Type("enter porta", "enter pulsante2", "enter pulsante1");
        Assert.Equal((2, 1, 2), (sequenza.errori, sequenza.sequenza, Count("Player: sound")));
        // After two mistakes the player does not move for 4.9 seconds, and the level reloads once
        // about 5 seconds after the freeze.
        Type("axis Vertical 1", "wait 4.9");
        Assert.Equal(0f, game.player.transform.position.z);
        Assert.Equal(1, Count("load Livello2"));
        Type("wait 0.2");
        Assert.Equal(2, Count("load Livello2"));
        Assert.NotSame(sequenza, game.player.GetComponent<Sequenza>());
        Type("wait 5");
        Assert.Equal(2, Count("load Livello2"));
        // After the reload, the new player walks again at about 5 units a second, covering 25 to
        // 26 units in five seconds.
        Assert.InRange(game.player.transform.position.z, 25f, 26f);
    }
}
