/*
 * Gives each game test a reset host, a deleted save file, a new profile and a newly built scene,
 * plus helpers that advance frames. Parallel runs are off because the host and DataService's
 * profile are shared static state.
 */
global using static Program;
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new world with the scene that example/SceneBuilder.cs builds and a fresh profile.
public abstract class GameTest
{
    protected readonly Scene scene;

    static GameTest()
    {
        // A new temp folder per test process serves as the persistent data path for the save file.
        string folder = Path.Combine(Path.GetTempPath(), "stackjump-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
    }

    protected GameTest()
    {
        Host.Reset();
        File.Delete(DataService.FilePath);
        DataService.Instance.SaveData = new SaveData();
        scene = SceneBuilder.Build();
    }

    protected GameManager Game => scene.GameManager;
    protected PlayerControl3 Player => scene.Player;
    protected SaveData Profile => DataService.Instance.SaveData;

    protected static void WaitUntil(Func<bool> condition, float seconds = 10f)
    {
        // The condition is checked before each step, so a true one costs no frame, and a budget of
        // seconds / FrameTime steps failing with "timed out".
        for (int frames = (int)(seconds / FrameTime); !condition(); frames--)
        {
            Assert.True(frames > 0, "timed out");
            Host.Step(FrameTime);
        }
    }

    // Intro, then Play: the first platform slides in
    protected void StartRun()
    {
        Wait(2.5f);
        Assert.True(Click("PlayButton"));
        WaitUntil(() => Game.SlidingPlatform != null);
    }

    // Taps when the sliding platform will be under the player (offset from its centre) as the player comes down
    protected Platform JumpOnto(float offset = 0.1f)
    {
        Platform platform = Game.SlidingPlatform;
        float height = platform.transform.localScale.y;
        float velocity = Player.jumpImpulse / Player.rb.mass;
        // This is the larger root of h = v t − 9.81 t²/2, the time to come back down to height h.
        // For example, v = 10 and h = 1 give (10 + 8.97) / 9.81 ≈ 1.93 s. If v² < 2·9.81·h the
        // root is NaN, the comparison never holds and the wait times out.
        float fall = (velocity + Mathf.Sqrt(velocity * velocity - 2f * 9.81f * height)) / 9.81f;
        WaitUntil(() => Mathf.Abs(platform.transform.position.x - Player.transform.position.x) <= platform.speed * fall + offset);
        Tap();
        WaitUntil(() => platform.Touched && Player.CurrentState == PlayerControl3.AliveStates.Idle);
        return platform;
    }

    protected string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // The console is restored in finally even if the action throws.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
