/*
 * Drives whole runs through the game's states and checks what each step changes: the title intro
 * gating Play, jumping, scoring landings, the ways a run ends, restart and pause. Most tests start
 * with StartRun and JumpOnto from the base class. They then poll game or player state with
 * WaitUntil, since landing and dying take a varying number of frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Title, jump, landing, missed landing, restart, pause; and the rules they rest on
public class FlowTests : GameTest
{
    [Fact]
    public void IntroThenPlayStartsARunWithASlidingPlatform()
    {
        // After 1 s the intro still refuses Play, and by 2.5 s it accepts the click.
        Wait(1f);
        Assert.False(Click("PlayButton"));
        Wait(1.5f);
        Assert.True(Click("PlayButton"));
        Wait(0.5f);

        Assert.True(Game.IsCurrentState<GameStatePlaying>());
        Assert.False(scene.UI.TitleScreen.activeSelf);
        Assert.True(scene.UI.PauseButton.activeSelf);
        Platform platform = Game.SlidingPlatform;
        // The gap must shrink by more than 0.2 in 0.5 s, so the platform closes in faster than 0.4
        // units per second.
        float distance = Mathf.Abs(platform.transform.position.x - Player.transform.position.x);
        Wait(0.5f);
        Assert.True(Mathf.Abs(platform.transform.position.x - Player.transform.position.x) < distance - 0.2f);
    }

    [Fact]
    public void TapJumpsOnlyWhilePlaying()
    {
        Wait(2.5f);
        // On the title screen a tap leaves the player idle, while during the run the Space key
        // jumps.
        Tap();
        Wait(0.3f);
        Assert.Equal(PlayerControl3.AliveStates.Idle, Player.CurrentState);

        StartRun();
        Host.PressKey(KeyCode.Space);
        Wait(0.3f);
        Assert.Equal(PlayerControl3.AliveStates.Jumping, Player.CurrentState);
        Assert.True(Player.transform.position.y > 1f);
    }

    [Fact]
    public void LandingScoresDropsThePlatformAndBringsTheNextFromTheOtherSide()
    {
        StartRun();
        Platform first = JumpOnto();
        Wait(0.2f);

        // One landing at JumpOnto's default 0.1 offset counts as a jump and as a perfect landing.
        Assert.Equal(1, Game.CurrentScore);
        Assert.Equal("1", scene.ScoreText.text);
        Assert.Equal(1, Profile.totalJump);
        Assert.Equal(1, Profile.totalPerfect);
        Assert.True(first.Landed);
        Assert.NotNull(GameObject.Find("FXLandingPerfect(Clone)"));
        Platform next = Game.SlidingPlatform;
        // The next platform comes from the other side, with its bottom level with the first one's
        // top to three decimals.
        Assert.Equal(-first.direction.x, next.direction.x);
        Assert.Equal(first.transform.position.y + first.transform.localScale.y / 2f,
            next.transform.position.y - next.transform.localScale.y / 2f, 3);

        // At 0.4 from the centre the landing is no longer perfect: the count stays 1 and the plain
        // landing effect appears.
        JumpOnto(0.4f);
        Wait(0.2f);
        Assert.Equal(1, Profile.totalPerfect);
        Assert.NotNull(GameObject.Find("FXLanding(Clone)"));
        for (int i = 0; i < 3; i++)
        {
            JumpOnto();
        }
        Assert.Equal(5, Game.CurrentScore);
        Assert.Equal(Player.transform.position.y, scene.Camera.transform.position.y, 2);
    }

    [Fact]
    public void MissedLandingEndsTheRunOnce()
    {
        StartRun();
        JumpOnto();
        WaitUntil(() => Game.IsCurrentState<GameStateGameOver>());
        // A second GameOver call after the run has ended must not count another death.
        Game.GameOver("again");
        WaitUntil(() => Player.CurrentState == PlayerControl3.AliveStates.Dead);
        Wait(1.5f);

        Assert.True(Player.isDead);
        Assert.True(scene.UI.GameOverScreen.activeSelf);
        // The run's score of 1 beats the empty profile's best, and no coins were earned.
        Assert.Equal("NEW BEST!", scene.BestScoreText.text);
        Assert.Equal("+ 0", scene.EarnedText.text);
        Assert.Equal(1, Profile.totalDeath);
        Assert.Equal(1, SaveData.ReadFromFile(DataService.FilePath).bestScore);
    }

    [Fact]
    public void SideHitEndsTheRunWithoutScoring()
    {
        StartRun();
        Platform platform = Game.SlidingPlatform;
        // Too late: the platform reaches the player before the player is above its top
        WaitUntil(() => Mathf.Abs(platform.transform.position.x - Player.transform.position.x) <= platform.transform.localScale.x / 2f + 0.45f);
        Tap();
        WaitUntil(() => Game.IsCurrentState<GameStateGameOver>());
        // The run ends before any landing, so the platform was never touched and nothing scored.
        Assert.Equal(0, Game.CurrentScore);
        Assert.False(platform.Touched);
    }

    [Fact]
    public void APlatformReachingAJumpingPlayerIsLandedOnNotPassedUnder()
    {
        StartRun();
        for (int i = 0; i < 4; i++)
        {
            Platform platform = Game.SlidingPlatform;
            // The platform reaches the player just after the player clears its top
            float reach = (platform.transform.localScale.x + Player.playerCollider.size.x) / 2f + platform.speed * 0.3f;
            WaitUntil(() => Mathf.Abs(platform.transform.position.x - Player.transform.position.x) <= reach);
            Tap();
            // Idle again means the player came down on this platform rather than under it.
            WaitUntil(() => Player.CurrentState == PlayerControl3.AliveStates.Idle);
            Assert.True(platform.Touched);
        }
    }

    [Theory]
    [InlineData(1.2f, 1.4f, false)]
    [InlineData(1.5f, 1f, true)]
    public void APlatformThatFallsBesideTheStackBringsTheNextInAtThePlayersHeight(float width, float height, bool jump)
    {
        // The shape is set before StartRun so the first platform is 1.2 by 1.4, then changed so
        // every later platform takes the case's size.
        Platform prefab = Game.platformPrefab.GetComponent<Platform>();
        prefab.PlatformShape = new List<Vector3> { new Vector3(1.2f, 1.4f, 1f) };
        StartRun();
        prefab.PlatformShape = new List<Vector3> { new Vector3(width, height, 1f) };
        JumpOnto(0.8f);
        // Landed on early from the other side: it misses the first and falls beside it to the ground
        Platform second = JumpOnto(width / 2f + 0.25f);
        WaitUntil(() => Player.CurrentState == PlayerControl3.AliveStates.Idle && second.Landed);
        Wait(0.5f);
        // The second platform rests on the ground, while in both cases the player stays at 1.4,
        // the first platform's top.
        Assert.Equal(0f, second.transform.position.y - height / 2f, 2);
        Assert.Equal(1.4f, Player.transform.position.y, 2);
        Platform next = Game.SlidingPlatform;
        // The next platform comes in with its bottom at the player's height, not on top of the
        // fallen one.
        Assert.Equal(1.4f, next.transform.position.y - height / 2f, 2);

        if (jump)
        {
            JumpOnto();
            // A third point shows that the fallen platform's landing also scored.
            Assert.Equal(3, Game.CurrentScore);
        }
        WaitUntil(() => Game.IsCurrentState<GameStateGameOver>());
    }

    [Fact]
    public void TiltPastDeathAngleEndsTheRun()
    {
        StartRun();
        // At five degrees past the death angle, one frame step is enough to end the run.
        Player.transform.rotation = Quaternion.Euler(0, 0, Player.deathAngle + 5f);
        Host.Step(FrameTime);
        Assert.True(Game.IsCurrentState<GameStateGameOver>());
    }

    [Fact]
    public void LandingAgainOnATouchedPlatformScoresNothing()
    {
        StartRun();
        JumpOnto();
        Tap();
        WaitUntil(() => Player.CurrentState == PlayerControl3.AliveStates.Idle);
        Assert.Equal(1, Game.CurrentScore);
        Assert.True(Game.IsCurrentState<GameStatePlaying>());
    }

    [Fact]
    public void RestartClearsTheStackRevivesThePlayerAndReturnsToTheTitle()
    {
        StartRun();
        JumpOnto();
        WaitUntil(() => Player.CurrentState == PlayerControl3.AliveStates.Dying);
        // Still tumbling: the click changes nothing
        WaitUntil(() => Click("RestartButton"));
        Assert.Equal(PlayerControl3.AliveStates.Dying, Player.CurrentState);
        WaitUntil(() => Player.CurrentState == PlayerControl3.AliveStates.Dead);
        Wait(1f);
        Assert.True(Game.IsCurrentState<GameStateGameOver>());
        Assert.True(scene.UI.GameOverScreen.activeSelf);
        // The dead player lies at height 0.1 behind the game-over screen.
        Assert.Equal(0.1f, Player.transform.position.y, 2);
        Assert.True(Click("RestartButton"));
        Wait(0.5f);
        Assert.NotNull(GameObject.Find("Platform(Clone)"));
        // 0.5 s after Restart the old platforms remain and Play is still refused.
        Assert.False(Click("PlayButton"));
        Wait(3f);

        // 3 s later the stack is gone, the player is idle at 0 and the camera is back at 3.5.
        Assert.Null(GameObject.Find("Platform(Clone)"));
        Assert.Equal(PlayerControl3.AliveStates.Idle, Player.CurrentState);
        Assert.Equal(0f, Player.transform.position.y, 2);
        Assert.Equal(3.5f, scene.Camera.transform.position.y, 2);
        Assert.True(Click("PlayButton"));
        Wait(0.5f);
        Assert.True(Game.IsCurrentState<GameStatePlaying>());
    }

    [Fact]
    public void PauseStopsEverythingAndResumeGoesOnWithTheSameRun()
    {
        StartRun();
        JumpOnto();
        Platform platform = Game.SlidingPlatform;
        Assert.True(Click("PauseButton"));
        // Recorded after pausing: over the 3 s wait the platform must not move, and the tap must
        // not start a jump.
        float x = platform.transform.position.x;
        Tap();
        Wait(3f);

        Assert.True(scene.UI.PausedScreen.activeSelf);
        Assert.Equal(x, platform.transform.position.x);
        Assert.Equal(PlayerControl3.AliveStates.Idle, Player.CurrentState);

        Assert.True(Click("ResumeButton"));
        Wait(0.5f);
        // Resuming moves the same platform on and keeps the score of 1.
        Assert.NotEqual(x, platform.transform.position.x);
        Assert.Equal(1, Game.CurrentScore);
        Assert.True(Game.IsCurrentState<GameStatePlaying>());
    }
}
