/*
 * Checks the saved profile, the rate, share and restore buttons, the background and the contact
 * printer. Saves are checked by reading the file back, and actions that leave the game are checked
 * through what Output captures from the console.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The saved profile, rate, share, restore, scenery; and the debug contacts aid
public class ProfileAndSceneryTests : GameTest
{
    [Fact]
    public void ProgressIsSavedAndReadBack()
    {
        Profile.totalCoins = 7;
        Profile.characters.Add(GameManager.Characters.Fox);
        Profile.selectedCharacter = GameManager.Characters.Fox;
        // No coins can spawn, so the saved total must still be the 7 set here.
        Game.coinChance = 0f;
        StartRun();
        JumpOnto();
        WaitUntil(() => Game.IsCurrentState<GameStateGameOver>());

        SaveData read = SaveData.ReadFromFile(DataService.FilePath);
        Assert.Equal(7, read.totalCoins);
        Assert.Equal(1, read.bestScore);
        Assert.Equal(1, read.totalJump);
        Assert.Equal(1, read.totalDeath);
        // Owned characters keep their order: the starting Lama, then Fox.
        Assert.Equal(new[] { GameManager.Characters.Lama, GameManager.Characters.Fox }, read.characters);
        Assert.Equal(GameManager.Characters.Fox, read.selectedCharacter);
    }

    [Fact]
    public void MissingOrEmptySaveFileGivesAFreshProfileOwningLama()
    {
        string path = DataService.FilePath;
        Assert.Equal(new[] { GameManager.Characters.Lama }, SaveData.ReadFromFile(path).characters);
        // An empty file must be read like a missing one.
        File.WriteAllText(path, "");
        SaveData read = SaveData.ReadFromFile(path);
        Assert.Equal(new[] { GameManager.Characters.Lama }, read.characters);
        Assert.True(read.IsDefault());
    }

    [Fact]
    public void BestScoreTextShowsTheTermWithTheScore()
    {
        Profile.bestScore = 5;
        StartRun();
        JumpOnto();
        WaitUntil(() => Game.IsCurrentState<GameStateGameOver>());
        // A score of 1 below the best of 5 shows the best instead of NEW BEST!.
        Assert.Equal("BEST: 5", scene.BestScoreText.text);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Wait(2.5f);
        Assert.Contains("OpenURL: market://details?id=", Output(() => Click("RateButton")));
    }

    [Fact]
    public void ShareSharesTheRunsScore()
    {
        StartRun();
        JumpOnto();
        WaitUntil(() => Game.IsCurrentState<GameStateGameOver>());
        Wait(1f);
        Assert.Contains("I scored 1 points", Output(() =>
        {
            Click("ShareButton");
            // The frame step is inside the capture, so output produced on that frame counts.
            Host.Step(FrameTime);
        }));
    }

    [Fact]
    public void RestoreButtonHidesItself()
    {
        Wait(2.5f);
        // GameObject.Find skips inactive objects, so null means the button was hidden or removed.
        Assert.Null(GameObject.Find("RestoreButton"));
    }

    [Fact]
    public void BackgroundFadesItsSpritesFitsTheCameraWidthAndFollowsIt()
    {
        SpriteRenderer background = scene.Background;
        Wait(1f);
        // The visible width is twice the orthographic size times the screen's aspect, and the
        // background's x scale is that width divided by the sprite's.
        float width = scene.Camera.orthographicSize * 2f / UnityEngine.Screen.height * UnityEngine.Screen.width;
        Assert.Equal(width / background.sprite.bounds.size.x, background.transform.localScale.x, 3);
        // About 15.7 s in the background is nearly transparent, and 16 s later it is nearly opaque
        // again.
        Wait(14.7f);
        Assert.True(background.color.a < 0.05f);
        Wait(16f);
        Assert.True(background.color.a > 0.95f);

        // After one frame the camera follows the moved player to within 0.1, and the background
        // matches its y at z 10.
        Player.transform.position = new Vector3(0f, 9f, 0f);
        Host.Step(FrameTime);
        Assert.True(scene.Camera.transform.position.y > 8.9f);
        Assert.Equal(scene.Camera.transform.position.y, background.transform.position.y);
        Assert.Equal(10f, background.transform.position.z);
    }

    [Fact]
    public void DebugPhysicContactsPrintsEachContact()
    {
        Wait(0.1f);
        Player.gameObject.AddComponent<DebugPhysicContacts>();
        // The player's contact with Ground is printed within 0.1 s of adding the component.
        Assert.Contains("Player hit Ground", Output(() => Wait(0.1f)));
    }
}
