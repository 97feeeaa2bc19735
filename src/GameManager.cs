/*
 * Runs the stacking game through a state machine. Start shows the title, and Play switches to
 * playing and spawns the first sliding platform on the ground's top. Each LandPlatform call scores
 * a point, drops the platform, raises the stack top and spawns the next platform from the other
 * side, sometimes with a coin, and with a bonus box every few points. Update finishes dropped
 * platforms once they land and may move the sliding one to match. GameOver saves the profile, and
 * Restart clears the platforms, coins and bonus box before returning to the title; the DataService
 * profile is read and written throughout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ByTheTale.StateMachine;
using DG.Tweening;

/// <summary>
/// Runs the game flow (title, playing, paused, game over), builds the stack of platforms, spawns coins
/// and bonus boxes, and keeps the profile's coins, scores and characters.
/// </summary>
public class GameManager : MachineBehaviour
{
    public enum Characters
    {
        Lama,
        Panda,
        Fox
    }

    public enum RewardCoinsType
    {
        videoAds,
        boxGift,
        progressGift
    }

    /// <summary>
    /// Set in Awake, so the last GameManager to wake is the one used; GiftButton reaches the UI
    /// through it.
    /// </summary>
    public static GameManager Instance;

    public PlayerControl3 playerController;
    public UIController uiController;
    public Transform ground;
    public List<ShopItem> shopItems;

    [Header("Prefabs")]
    public GameObject platformPrefab;
    public GameObject coinPrefab;
    public GameObject bonusBoxPrefab;

    [Header("Tuning")]
    public float platformDistance = 4f;      // How far from the player a new platform starts sliding
    public float perfectDistance = 0.2f;     // Landing this close to the platform's centre is perfect
    public float coinChance = 0.3f;
    public float coinHeight = 1.5f;          // Above the stack's top, in the jump's path
    public int pointsBetweenBonusBoxes = 10;
    public int bonusBoxCoins = 20;

    public int CurrentScore { get; private set; }
    public Platform SlidingPlatform { get; private set; }

    /// <summary>
    /// Set once the intro animation finishes; it is one of three conditions that
    /// TryEnableInteractivityOnTitleScreen checks.
    /// </summary>
    private bool _introDone;
    private int _runCoins;
    /// <summary>
    /// The y of the surface the next platform is placed on, the top of the stack or of the ground.
    /// </summary>
    private float _stackTop;
    /// <summary>
    /// Flips between 1 and -1 at every spawn. The first platform of each run after startup comes
    /// from the right and slides left.
    /// </summary>
    private float _nextSide = 1f;
    private BonusBox _bonusBox;
    private readonly List<Platform> _platforms = new List<Platform>();
    private readonly List<GameObject> _coins = new List<GameObject>();
    // Dropped platforms waiting to land, with their perfect flag
    private readonly Dictionary<Platform, bool> _dropped = new Dictionary<Platform, bool>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        SaveData data = DataService.Instance.SaveData;
        uiController.updateCoin(data.totalCoins);
        uiController.UpdateBestScore(data.bestScore);
        RefreshShopItems();
        ChangeState<GameStateTitle>();
        uiController.IntroAnimationIn(() =>
        {
            _introDone = true;
            TryEnableInteractivityOnTitleScreen();
        });
    }

    protected override void Update()
    {
        base.Update();
        // The keys are copied first because landed entries are removed inside the loop, and
        // changing a Dictionary while enumerating it throws.
        foreach (Platform platform in new List<Platform>(_dropped.Keys))
        {
            if (platform.Landed)
            {
                platform.Align();
                if (_dropped[platform])
                {
                    platform.alignSound.Play();
                }
                _dropped.Remove(platform);
                // The player stands on the higher of the stack it jumped from and this platform's settled top
                // (lower if it missed the stack and fell beside it): the platform spawned on it comes in there
                if (_platforms.IndexOf(platform) == _platforms.Count - 2)
                {
                    // Example with a platform of height 1 taken when the stack top was 3, so
                    // _stackTop became 4: if it lands on the stack its top is 4 and Max(3, 4)
                    // gives 4. If it falls to a ground whose top is 0, its top is 1 and Max(3, 1)
                    // gives 3.
                    _stackTop = Math.Max(_stackTop - platform.transform.localScale.y, platform.transform.position.y + platform.transform.localScale.y / 2f);
                    Vector3 position = SlidingPlatform.transform.position;
                    // Only the height changes; the sliding platform keeps its x and stays at z 0.
                    SlidingPlatform.transform.position = new Vector3(position.x, _stackTop + SlidingPlatform.transform.localScale.y / 2f, 0f);
                }
            }
        }
    }

    public void TryEnableInteractivityOnTitleScreen()
    {
        // All three conditions must hold. The intro callback and the revived player's landing both
        // call this, and whichever comes last shows the title.
        if (IsCurrentState<GameStateTitle>() && _introDone && playerController.CurrentState == PlayerControl3.AliveStates.Idle)
        {
            uiController.TitleAnimationIn();
        }
    }

    public void Play()
    {
        if (!IsCurrentState<GameStateTitle>())
        {
            return;
        }
        uiController.TitleAnimationOut(() =>
        {
            ChangeState<GameStatePlaying>();
            uiController.PlayingAnimationIn();
            CurrentScore = 0;
            _runCoins = 0;
            uiController.updateScore(CurrentScore);
            // With a ground at y -1 and height 2 this gives 0, the start of every run.
            _stackTop = ground.position.y + ground.localScale.y / 2f;
            SpawnPlatform();
        });
    }

    private void SpawnPlatform()
    {
        Platform platform = Instantiate(platformPrefab).GetComponent<Platform>();
        // The position below reads localScale.y, so it is computed only after SetType.
        platform.SetType();
        float side = _nextSide;
        _nextSide = -_nextSide;
        // For a player at x 0 with a distance of 4, platforms alternate between x 4 sliding left
        // and x -4 sliding right.
        platform.transform.position = new Vector3(playerController.transform.position.x + side * platformDistance,
            _stackTop + platform.transform.localScale.y / 2f, 0f);
        platform.direction = side > 0 ? Vector3.left : Vector3.right;
        _platforms.Add(platform);
        SlidingPlatform = platform;
    }

    public void LandPlatform(Platform platform)
    {
        CurrentScore++;
        uiController.updateScore(CurrentScore);
        SaveData data = DataService.Instance.SaveData;
        data.totalJump++;
        // Perfect is judged on horizontal offset alone: 0.15 counts with the 0.2 limit, 0.25 does
        // not.
        bool perfect = Mathf.Abs(playerController.transform.position.x - platform.transform.position.x) <= perfectDistance;
        if (perfect)
        {
            data.totalPerfect++;
        }
        platform.drop(perfect);
        // Kept until Update sees it landed, then aligned, with the align sound only when the flag
        // is true.
        _dropped[platform] = perfect;

        // Taken from the platform's position at the moment of landing; Update may lower it once
        // the platform settles.
        _stackTop = platform.transform.position.y + platform.transform.localScale.y / 2f;
        SpawnPlatform();
        // Random.value lies between 0 and 1, so a chance of 0.3 puts a coin above roughly three
        // landings in ten.
        if (UnityEngine.Random.value < coinChance)
        {
            GameObject coin = Instantiate(coinPrefab);
            coin.transform.position = new Vector3(playerController.transform.position.x, _stackTop + coinHeight, 0f);
            _coins.Add(coin);
        }
        // With 10 points between boxes, a box appears at scores 10, 20, 30 and so on; _bonusBox
        // keeps only the latest one.
        if (CurrentScore % pointsBetweenBonusBoxes == 0)
        {
            // BonusBox places itself above the player and shrinks itself to zero; it grows in here
            _bonusBox = Instantiate(bonusBoxPrefab).GetComponent<BonusBox>();
            _bonusBox.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack);
        }
    }

    public void GameOver(string reason)
    {
        // Only the first call while playing counts; later calls in any other state are ignored.
        if (!IsCurrentState<GameStatePlaying>())
        {
            return;
        }
        Debug.Log("GameOver: " + reason);
        ChangeState<GameStateGameOver>();
        playerController.isDead = true;

        SaveData data = DataService.Instance.SaveData;
        data.totalDeath++;
        // The comparison is strict, so equalling the best score is not a new best.
        bool newBest = CurrentScore > data.bestScore;
        if (newBest)
        {
            data.bestScore = CurrentScore;
        }
        // This also writes the coins that CoinCollected added to totalCoins during the run.
        DataService.Instance.Save();

        uiController.PlayingAnimationOut();
        uiController.GameOverAnimationIn();
        uiController.UpdateBestScore(data.bestScore, newBest);
        uiController.updateGameEarnedCoins(_runCoins);
    }

    public void Restart()
    {
        // The revive starts from a dead player: a click while it still tumbles changes nothing
        if (playerController.CurrentState != PlayerControl3.AliveStates.Dead)
        {
            return;
        }
        uiController.GameOverAnimationOut(() =>
        {
            foreach (Platform platform in _platforms)
            {
                // Each platform gets its own Destroy call first, and its object is removed two
                // seconds later.
                platform.Destroy();
                Destroy(platform.gameObject, 2f);
            }
            _platforms.Clear();
            _dropped.Clear();
            SlidingPlatform = null;
            foreach (GameObject coin in _coins)
            {
                // Coins already collected or destroyed test false and are skipped.
                if (coin)
                {
                    Destroy(coin);
                }
            }
            _coins.Clear();
            if (_bonusBox)
            {
                Destroy(_bonusBox.gameObject);
            }
            _bonusBox = null;

            // The player is set to revive before the state returns to title, so the title waits
            // for the player to land idle.
            playerController.ChangeState(PlayerControl3.AliveStates.Reviving);
            // The title shows again once the revived player lands (TryEnableInteractivityOnTitleScreen)
            ChangeState<GameStateTitle>();
        });
    }

    public void Pause()
    {
        if (!IsCurrentState<GameStatePlaying>())
        {
            return;
        }
        ChangeState<GameStatePaused>();
        SetPaused(true);
    }

    public void Resume()
    {
        if (!IsCurrentState<GameStatePaused>())
        {
            return;
        }
        SetPaused(false);
        ChangeState<GameStatePlaying>();
    }

    private void SetPaused(bool paused)
    {
        uiController.PausedScreen.SetActive(paused);
        uiController.PauseButton.SetActive(!paused);
        playerController.SetFreeze(paused);
        // After Restart this is null, and a destroyed platform also tests false, so there is
        // nothing to enable or disable.
        if (SlidingPlatform)
        {
            // Disabling the component stops Unity from calling its per-frame methods while paused.
            SlidingPlatform.enabled = !paused;
        }
        if (_bonusBox)
        {
            if (paused)
            {
                _bonusBox.PauseAll();
            }
            else
            {
                _bonusBox.UnpauseAll();
            }
        }
    }

    public void CoinCollected(int value)
    {
        _runCoins += value;
        SaveData data = DataService.Instance.SaveData;
        // The total changes at once but reaches the file only at the next Save, such as the one in
        // GameOver.
        data.totalCoins += value;
        uiController.updateCoin(data.totalCoins);
    }

    public void BonusCollected()
    {
        uiController.CoinsRewardScreen.Show(bonusBoxCoins, RewardCoinsType.boxGift);
    }

    public void BonusMissed()
    {
        // The box reference is dropped without destroying the object.
        _bonusBox = null;
    }

    public void RewardCoins(int amount, RewardCoinsType type)
    {
        SaveData data = DataService.Instance.SaveData;
        data.totalCoins += amount;
        // Reward coins are saved immediately, unlike coins picked up during a run.
        DataService.Instance.Save();
        uiController.updateCoin(data.totalCoins);
    }

    public void BuyRandomCharacter()
    {
        SaveData data = DataService.Instance.SaveData;
        List<Characters> notOwned = new List<Characters>();
        foreach (Characters character in Enum.GetValues(typeof(Characters)))
        {
            if (!data.characters.Contains(character))
            {
                notOwned.Add(character);
            }
        }
        int cost = uiController.CharacterBuyButton.characterCost;
        // It returns without a message when coins are short, for example 80 against a cost of 100,
        // or when every character is owned.
        if (data.totalCoins < cost || notOwned.Count == 0)
        {
            return;
        }
        data.totalCoins -= cost;
        // Range's integer upper bound is exclusive, so each unowned character is equally likely.
        Characters won = notOwned[UnityEngine.Random.Range(0, notOwned.Count)];
        data.characters.Add(won);
        uiController.updateCoin(data.totalCoins);
        // Passing true saves the profile, which stores the coin deduction and the new character
        // together.
        SelectCharacter(won, true);
    }

    public void SelectCharacter(Characters character, bool save)
    {
        DataService.Instance.SaveData.selectedCharacter = character;
        ChangeCharacterSprites();
        RefreshShopItems();
        if (save)
        {
            DataService.Instance.Save();
        }
    }

    public void ChangeCharacterSprites()
    {
        // The enum value is used as a list index, so the sprite lists must follow the order of the
        // Characters values.
        int index = (int)DataService.Instance.SaveData.selectedCharacter;
        playerController.sprite.sprite = playerController.idleSprites[index];
        playerController.jumpSprite.sprite = playerController.jumpSprites[index];
    }

    private void RefreshShopItems()
    {
        SaveData data = DataService.Instance.SaveData;
        foreach (ShopItem item in shopItems)
        {
            item.owned = data.characters.Contains(item.character);
            // Only the item that matches selectedCharacter is marked selected.
            item.selected = item.character == data.selectedCharacter;
        }
    }
}
