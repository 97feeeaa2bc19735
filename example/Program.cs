// The host's frame loop: builds the scene, then takes one command a line from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program.cs
/// </summary>
public static class Program
{
    /// <summary>
    /// Every Host.Step in this loop advances by this fixed amount, one sixtieth of a second, so
    /// Wait turns seconds into a count of frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public static void Main()
    {
        Scene scene = SceneBuilder.Build();
        // One frame is run before any command is read, so the first status or click sees a scene
        // that has already been stepped once.
        Host.Step(FrameTime);
        Console.WriteLine("Commands: wait S | tap | click NAME | status | quit");
        string line;
        // The loop ends on a quit command or when standard input runs out, because ReadLine then
        // returns null.
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries means repeated spaces give no empty words, and a blank or
            // all-space line gives zero words and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Each command is matched on its first word only; anything unknown prints the help
            // line again.
            switch (words[0])
            {
                case "quit":
                    return;
                case "wait":
                    // Both wait and click read a second word, so they need one. The invariant
                    // culture makes "0.5" parse the same whatever the machine's locale is.
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Tap();
                    break;
                case "click":
                    Console.WriteLine(Click(words[1]) ? "clicked " + words[1] : words[1] + " is not clickable");
                    break;
                case "status":
                    Console.WriteLine(Status(scene));
                    break;
                default:
                    Console.WriteLine("Commands: wait S | tap | click NAME | status | quit");
                    break;
            }
        }
    }

    // Runs the frames of that many seconds
    public static void Wait(float seconds)
    {
        // The frame count is rounded to the nearest frame. For example, wait 1 gives 60 frames,
        // wait 0.01 gives 0.6, which rounds to 1, and zero or a negative value runs no frame.
        for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
        {
            Host.Step(FrameTime);
        }
    }

    // Taps the screen in the next frame, and runs that frame
    public static void Tap()
    {
        // The tap is queued before the step so that the frame which runs next is the one that sees
        // it.
        Host.Tap();
        Host.Step(FrameTime);
    }

    // Clicks the button of the active object with that name; false when it is not clickable
    public static bool Click(string name)
    {
        GameObject target = GameObject.Find(name);
        // GameObject.Find returns only active objects. A Unity object tests false when it is null
        // or destroyed, so an unknown or inactive name returns false without calling Host.Click.
        return target && Host.Click(target.GetComponent<Button>());
    }

    public static string Status(Scene scene)
    {
        GameManager gm = scene.GameManager;
        // The states are tested in this order and the first match names the state; "none" is
        // reported when no state matches.
        string state = gm.IsCurrentState<GameStatePlaying>() ? "playing"
            : gm.IsCurrentState<GameStatePaused>() ? "paused"
            : gm.IsCurrentState<GameStateGameOver>() ? "gameover"
            : gm.IsCurrentState<GameStateTitle>() ? "title" : "none";
        SaveData data = DataService.Instance.SaveData;
        string screens = "";
        foreach (GameObject screen in new[] { scene.UI.TitleScreen, scene.UI.PlayingScreen, scene.UI.PausedScreen,
            scene.UI.GameOverScreen, scene.UI.CoinsRewardScreen.gameObject, scene.UI.inventoryManager.gameObject, scene.UI.PauseButton })
        {
            // activeInHierarchy is used so that a screen under an inactive parent is listed as not
            // shown, even when its own flag is on.
            if (screen.activeInHierarchy)
            {
                screens += " " + screen.name;
            }
        }
        CharacterBuyButton buy = scene.UI.CharacterBuyButton;
        // NewCharText wins when both labels are enabled, then WaitText is tried; with neither
        // enabled the prize is empty.
        string prize = buy.NewCharText.enabled ? buy.NewCharText.text : buy.WaitText.enabled ? buy.WaitText.text : "";
        string clickable = "";
        foreach (Button button in scene.Root.GetComponentsInChildren<Button>())
        {
            if (Host.Clickable(button))
            {
                clickable += " " + button.name;
            }
        }
        // Placeholder 16 (prize) is printed right after earned, out of numeric order. All numbers
        // use the invariant culture, so the output reads the same on any locale.
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} state={1} player={2} y={3:0.00} camera={4:0.00} score={5} coins={6} best={7} texts: score='{8}' coins='{9}' best='{10}' earned='{11}' prize='{16}' background: alpha={12:0.00} scale={13:0.000} screens:{14} clickable:{15}",
            Time.time, state, scene.Player.CurrentState, scene.Player.transform.position.y, scene.Camera.transform.position.y,
            gm.CurrentScore, data.totalCoins, data.bestScore, scene.ScoreText.text, scene.CoinsText.text,
            scene.BestScoreText.text, scene.EarnedText.text, scene.Background.color.a, scene.Background.transform.localScale.x,
            screens, clickable, prize);
    }
}
