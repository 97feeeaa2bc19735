// The host's part: builds what the game's Unity scene holds (objects, children, prefabs, inspector
// values and button wiring), with blank placeholder sprites. No game logic lives here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds handles to the built objects, so Program can read status and send input without searching
/// the hierarchy.
/// </summary>
public class Scene
{
    public GameObject Root;
    public GameManager GameManager;
    public PlayerControl3 Player;
    public UIController UI;
    public Camera Camera;
    public SpriteRenderer Background;
    public Text ScoreText, CoinsText, BestScoreText, EarnedText;
}

public static class SceneBuilder
{
    /// <summary>
    /// Everything is built under an inactive root, so Unity calls no Awake on the added components
    /// until the root is switched on at the end, after every field and button has been set.
    /// </summary>
    public static Scene Build()
    {
        Scene scene = new Scene();
        GameObject root = scene.Root = new GameObject("Scene");
        root.SetActive(false);
        GameObject prefabs = Make("Prefabs", root);
        // The prefab holder stays inactive after the root is turned on, so the templates never run
        // themselves. Copies made with Instantiate have no parent and come out active.
        prefabs.SetActive(false);

        GameObject cameraObject = Make("Main Camera", root);
        cameraObject.tag = "MainCamera";
        // The camera sits 10 units in front of the origin and the background 10 behind it. An
        // orthographic size of 6.25 shows 12.5 units of height, centred on y 3.5.
        cameraObject.transform.position = new Vector3(0, 3.5f, -10);
        scene.Camera = cameraObject.AddComponent<Camera>();
        scene.Camera.orthographicSize = 6.25f;
        CameraFollowPlayer follow = cameraObject.AddComponent<CameraFollowPlayer>();

        GameObject background = Make("Background", root);
        background.transform.position = new Vector3(0, 3.5f, 10);
        scene.Background = background.AddComponent<SpriteRenderer>();
        // Sprite.Create's default of 100 pixels per unit makes a 1080 by 1920 sprite 10.8 by 19.2
        // units.
        scene.Background.sprite = Blank(1080, 1920);
        background.AddComponent<BackgroundManager>().BackgroundsDay = new List<Sprite> { Blank(1080, 1920), Blank(1080, 1920), Blank(1080, 1920) };
        background.AddComponent<ResizeSpriteBasedOnCameraWidth>();
        background.AddComponent<FollowMainCameraXY>();

        GameObject ground = Make("Ground", root);
        ground.tag = "Ground";
        ground.transform.position = new Vector3(0, -1, 0);
        // A height of 2 centred at y -1 puts the ground's top at y 0, which GameManager.Play takes
        // as the first stack top (-1 + 2/2).
        ground.transform.localScale = new Vector3(40, 2, 1);
        ground.AddComponent<BoxCollider>();
        ground.AddComponent<SpriteRenderer>().sprite = Blank(100, 100);

        // Player: collider bottom at the pivot, one idle and one jump sprite per character
        GameObject player = Make("Player", root);
        player.tag = "Player";
        Rigidbody playerBody = player.AddComponent<Rigidbody>();
        playerBody.mass = 2f;
        // The player may move only in the XY plane and may turn only around Z.
        playerBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        BoxCollider playerCollider = player.AddComponent<BoxCollider>();
        // The collider spans y 0 to 1 in local space, so its bottom sits exactly at the player's
        // pivot.
        playerCollider.center = new Vector3(0, 0.5f, 0);
        playerCollider.size = new Vector3(0.8f, 1f, 0.8f);
        player.AddComponent<Animator>();
        scene.Player = player.AddComponent<PlayerControl3>();
        scene.Player.idleSprites = new List<Sprite>();
        scene.Player.jumpSprites = new List<Sprite>();
        // One idle and one jump sprite are added per Characters value, in enum order, because
        // GameManager.ChangeCharacterSprites indexes these lists by (int)selectedCharacter.
        foreach (GameManager.Characters unused in System.Enum.GetValues(typeof(GameManager.Characters)))
        {
            scene.Player.idleSprites.Add(Blank(80, 100));
            scene.Player.jumpSprites.Add(Blank(80, 100));
        }
        scene.Player.jumpSound = player.AddComponent<AudioSource>();
        scene.Player.landingSound = player.AddComponent<AudioSource>();
        Make("Sprite", player).AddComponent<SpriteRenderer>();
        Make("JumpSprite", player).AddComponent<SpriteRenderer>();
        // The camera's follow component was created earlier; its target can only be set once the
        // player exists.
        follow.target = player.transform;

        // Prefabs, kept under the inactive holder
        GameObject fx = Make("FXLanding", prefabs);
        fx.AddComponent<ParticleSystem>();
        GameObject fxPerfect = Make("FXLandingPerfect", prefabs);
        fxPerfect.AddComponent<ParticleSystem>();

        GameObject platformObject = Make("Platform", prefabs);
        platformObject.tag = "Platform";
        Rigidbody platformBody = platformObject.AddComponent<Rigidbody>();
        platformBody.useGravity = false;
        // With no gravity and Y, Z and rotation frozen, the platform template is left free only
        // along X.
        platformBody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        platformObject.AddComponent<BoxCollider>();
        platformObject.AddComponent<Animator>();
        Platform platform = platformObject.AddComponent<Platform>();
        // A jump is 1.43 s in the air: the platform slides 1.8 there, less than the narrowest shape plus
        // the player (2.0), so none passes under a jump; fast enough for a perfect landing on each shape
        platform.speed = 1.25f;
        // x, y: size; z: weight of the shape
        platform.PlatformShape = new List<Vector3> { new Vector3(2f, 1f, 2f), new Vector3(1.5f, 1f, 2f), new Vector3(1.2f, 1.4f, 1f) };
        platform.texture = new List<Sprite> { Blank(200, 100), Blank(200, 100) };
        platform.verticalTexture = new List<Sprite> { Blank(100, 200) };
        platform.FXCollision = fx;
        platform.FXCollisionPerfect = fxPerfect;
        platform.alignSound = platformObject.AddComponent<AudioSource>();
        // Local y 0.5 is the top face of the platform's unit-size box collider, at any scale of
        // the platform.
        Make("FXSpawn", platformObject).transform.localPosition = new Vector3(0, 0.5f, 0);
        Make("Renderer", platformObject).AddComponent<SpriteRenderer>();
        GameObject side = Make("SideCollider", platformObject);
        BoxCollider sideTrigger = side.AddComponent<BoxCollider>();
        sideTrigger.isTrigger = true;
        sideTrigger.center = new Vector3(0, -0.05f, 0);
        // The trigger reaches from y -0.45 to 0.35 and is 1.05 wide. It sticks out past the
        // platform's sides but stops 0.15 below its top face and 0.05 above its bottom.
        sideTrigger.size = new Vector3(1.05f, 0.8f, 1f);
        side.AddComponent<PlatformSideCollider>();

        GameObject coin = Make("Coin", prefabs);
        coin.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        coin.AddComponent<SpriteRenderer>().sprite = Blank(50, 50);
        // The coin is a trigger, so the player passes through it rather than landing on it.
        coin.AddComponent<BoxCollider>().isTrigger = true;
        CollectCoin collectCoin = coin.AddComponent<CollectCoin>();
        collectCoin.CoinCollectedSound = coin.AddComponent<AudioSource>();
        Make("Sparkles", coin).AddComponent<ParticleSystem>();

        GameObject box = Make("BonusBox", prefabs);
        box.AddComponent<BoxCollider>();
        box.AddComponent<ParticleSystem>();
        box.AddComponent<Animator>();
        box.AddComponent<SpriteRenderer>().sprite = Blank(100, 100);
        Make("Explosion", box).AddComponent<ParticleSystem>();
        box.AddComponent<BonusBox>();

        // Managers
        GameObject managers = Make("GameManager", root);
        // GameManager and PurchaseManager share one object; the GameManager gets its references
        // here, before the root is activated.
        scene.GameManager = managers.AddComponent<GameManager>();
        managers.AddComponent<PurchaseManager>();
        scene.GameManager.playerController = scene.Player;
        scene.GameManager.ground = ground.transform;
        scene.GameManager.platformPrefab = platformObject;
        scene.GameManager.coinPrefab = coin;
        scene.GameManager.bonusBoxPrefab = box;

        // The UI is built while the root is still inactive, so every UI field is filled before any
        // component wakes.
        BuildUI(scene, Make("Canvas", root));
        root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// Creates the UIController and every screen, hands them to GameManager, and connects each
    /// button to its sound and handler.
    /// </summary>
    private static void BuildUI(Scene scene, GameObject canvas)
    {
        GameManager gm = scene.GameManager;
        UIController ui = canvas.AddComponent<UIController>();
        scene.UI = ui;
        gm.uiController = ui;
        // The two AudioSources sit on the canvas itself; the sound methods passed to Wire belong
        // to this UIController.
        ui.defaultClicSound = canvas.AddComponent<AudioSource>();
        ui.playButtonSound = canvas.AddComponent<AudioSource>();

        ui.TitleScreen = Group("TitleScreen", canvas);
        Make("TitleImage", ui.TitleScreen).AddComponent<Image>();
        GameObject play = ButtonObject("PlayButton", ui.TitleScreen);
        play.AddComponent<CanvasGroup>();
        // Play is wired with the play sound; most other buttons use the default click sound.
        Wire(play, ui.PlayPlayButtonSound, gm.Play);
        GameObject titleButtons = Group("ButtonsLayout", ui.TitleScreen);
        GameObject rate = ButtonObject("RateButton", titleButtons);
        Wire(rate, ui.PlayDefaultButtonSound, rate.AddComponent<RateButton>().RateApp);
        // The restore button gets no Wire call; only its own component is attached.
        ButtonObject("RestoreButton", titleButtons).AddComponent<RestoreButton>();
        ui.GiftButton = ButtonObject("FreeGiftButton", titleButtons).AddComponent<GiftButton>();
        // The free gift waits 1 hour and keeps GiftButton's default of 20 coins; the daily gift
        // waits 24 hours and gives 50.
        ui.GiftButton.waitHours = 1f;
        ui.DailyGiftButton = ButtonObject("DailyGiftButton", titleButtons).AddComponent<GiftButton>();
        ui.DailyGiftButton.giftType = GiftButton.GiftType.daily;
        ui.DailyGiftButton.waitHours = 24f;
        ui.DailyGiftButton.coins = 50;
        GameObject buyObject = ButtonObject("CharacterBuyButton", titleButtons);
        ui.CharacterBuyButton = buyObject.AddComponent<CharacterBuyButton>();
        ui.CharacterBuyButton._button = buyObject.GetComponent<Button>();
        ui.CharacterBuyButton.NewCharText = Label("NewCharText", buyObject);
        // Both labels start disabled. NewCharText is preset with AvailableText, and Status reports
        // whichever label is enabled.
        ui.CharacterBuyButton.NewCharText.text = ui.CharacterBuyButton.AvailableText;
        ui.CharacterBuyButton.NewCharText.enabled = false;
        ui.CharacterBuyButton.WaitText = Label("WaitText", buyObject);
        ui.CharacterBuyButton.WaitText.enabled = false;
        // The shop button is wired further down, once the Shop object it opens exists.
        GameObject shopButton = ButtonObject("ShopButton", titleButtons);

        ui.PlayingScreen = Group("PlayingScreen", canvas);
        ui.PausedScreen = Group("PausedScreen", canvas);
        Wire(ButtonObject("ResumeButton", ui.PausedScreen), ui.PlayDefaultButtonSound, gm.Resume);

        ui.GameOverScreen = Group("GameOverScreen", canvas);
        GameObject overButtons = Group("ButtonsLayout", ui.GameOverScreen);
        Wire(ButtonObject("RestartButton", overButtons), ui.PlayDefaultButtonSound, gm.Restart);
        GameObject share = ButtonObject("ShareButton", overButtons);
        Wire(share, ui.PlayDefaultButtonSound, share.AddComponent<ShareButton>().ShareMessage);
        Group("Panel", ui.GameOverScreen);
        ui.GiftProgress = Group("GiftProgress", ui.GameOverScreen).AddComponent<GiftProgress>();
        // This is a plain object with no Image or Button, so it never shows up as clickable.
        Make("OldAdRewardedButton", ui.GameOverScreen).AddComponent<AdRewardedButton>();

        // The pause button hangs straight off the canvas; GameManager.SetPaused toggles it
        // opposite the paused screen.
        ui.PauseButton = ButtonObject("PauseButton", canvas);
        ui.PauseButton.AddComponent<CanvasGroup>();
        Wire(ui.PauseButton, ui.PlayDefaultButtonSound, gm.Pause);
        ui.Coins = Group("Coins", canvas);
        scene.CoinsText = Label("CoinsText", ui.Coins);
        ui.CoinsEarnedCounter = Group("CoinsEarnedCounter", canvas);
        scene.EarnedText = Label("CoinsEarnedText", ui.CoinsEarnedCounter);
        ui.CurrentScore = Group("CurrentScore", canvas);
        scene.ScoreText = Label("CurrentScoreText", ui.CurrentScore);
        ui.BestScore = Group("BestScore", canvas);
        scene.BestScoreText = Label("BestScoreText", ui.BestScore);

        // Reward screen: the gift to tap, the coins earned, double-with-an-ad and OK buttons
        GameObject reward = Make("CoinsRewardScreen", canvas);
        reward.AddComponent<Image>();
        CoinsRewardScreen rewardScreen = reward.AddComponent<CoinsRewardScreen>();
        ui.CoinsRewardScreen = rewardScreen;
        GameObject gift = ButtonObject("RewardGift", reward);
        rewardScreen.giftImage = gift.transform;
        rewardScreen.button = gift.GetComponent<Button>();
        GameObject earned = Group("CoinsEarnImage", reward);
        rewardScreen.coinsEarnImage = earned.transform;
        rewardScreen.coinText = Label("CoinText", earned);
        rewardScreen.particuleEmitter = Make("CoinParticles", reward).AddComponent<ParticleSystem>();
        rewardScreen.RewardButton = ButtonObject("RewardButton", reward).GetComponent<Button>();
        rewardScreen.OkButton = ButtonObject("OkButton", reward).GetComponent<Button>();

        // Shop: one item per character; Lama is free, the others are sold in the store
        GameObject shop = Make("Shop", canvas);
        ui.inventoryManager = shop.AddComponent<InventoryManager>();
        // The lambdas capture the shop object, so the open and close buttons just switch it on and
        // off.
        Wire(shopButton, ui.PlayDefaultButtonSound, () => shop.SetActive(true));
        Wire(ButtonObject("CloseShopButton", shop), ui.PlayDefaultButtonSound, () => shop.SetActive(false));
        // A single material is shared by every shop item.
        Material grayScale = new Material();
        gm.shopItems = new List<ShopItem>();
        foreach (GameManager.Characters character in System.Enum.GetValues(typeof(GameManager.Characters)))
        {
            GameObject itemObject = ButtonObject("ShopItem" + character, shop);
            Make("ItemImage", itemObject).AddComponent<Image>();
            Make("LockerImage", itemObject).AddComponent<Image>();
            Label("ItemNameText", itemObject).text = character.ToString();
            GameObject price = Make("PriceObject", itemObject);
            Label("PriceTxt", price).text = "$0.99";
            Make("CheckMarkImage", itemObject).AddComponent<Image>();
            ShopItem item = itemObject.AddComponent<ShopItem>();
            item.character = character;
            // The purchase id is the character's name in lowercase, for example "character_panda".
            item.purchaseID = "character_" + character.ToString().ToLowerInvariant();
            item.grayScaleUi = grayScale;
            // The buy button is nested under PriceObject, next to the price label.
            item.BuyButton = ButtonObject("Buy" + character, price).GetComponent<Button>();
            gm.shopItems.Add(item);
        }
    }

    private static GameObject Make(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        // With worldPositionStays false, the new object keeps its local values, so it starts at
        // the parent's origin.
        gameObject.transform.SetParent(parent.transform, false);
        return gameObject;
    }

    // A screen or panel that UIController fades: it needs a CanvasGroup
    private static GameObject Group(string name, GameObject parent)
    {
        GameObject gameObject = Make(name, parent);
        gameObject.AddComponent<CanvasGroup>();
        return gameObject;
    }

    private static GameObject ButtonObject(string name, GameObject parent)
    {
        GameObject gameObject = Make(name, parent);
        gameObject.AddComponent<Image>();
        gameObject.AddComponent<Button>();
        return gameObject;
    }

    private static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    // As the inspector's OnClick list: the screen's sound method, then the handler
    private static void Wire(GameObject buttonObject, UnityEngine.Events.UnityAction sound, UnityEngine.Events.UnityAction handler)
    {
        Button button = buttonObject.GetComponent<Button>();
        button.onClick.AddListener(sound);
        button.onClick.AddListener(handler);
    }

    private static Sprite Blank(int width, int height)
    {
        // The pivot is centred, so each sprite is drawn centred on its object's position.
        return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }
}
