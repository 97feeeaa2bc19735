/*
 * Runs the menu and in-game UI: it switches the title, playing and game over screens, writes the
 * score and coin labels, and fades screen parts with DOTween sequences. Awake hides everything
 * except the coin counter and caches the Text labels, so the update methods work only after it has
 * run. Transitions come in pairs: an In method shows a screen and fades its parts in, and an Out
 * method blocks input and fades the parts out, after which a private completion method hides the
 * screen and calls the caller's callback. Parts are found by child name on every call.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using UnityEngine.Analytics;
using I2.Loc;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
	/// <summary>
	/// Each screen root must be set in the Inspector because Awake dereferences it; the title and
	/// game over roots also need a CanvasGroup for the fades.
	/// </summary>
	[Header("Screens")]
	public GameObject TitleScreen;
	public GameObject PlayingScreen;
	public GameObject GameOverScreen;
	public GameObject PausedScreen;
	public CoinsRewardScreen CoinsRewardScreen;

	[Header("Buttons")]
	public GameObject PauseButton;
	public AudioSource defaultClicSound;
	public AudioSource playButtonSound;

	[Header("Panels")]
	public GameObject Coins;
	// Hud coins Texto
	private Text _totalCoinsText;

	public GameObject CoinsEarnedCounter;
	private Text _coinsEarnedCounterText;
	/// <summary>
	/// Its transform pulses on each nonzero score. GameOverAnimationOut fades its alpha to 0, and
	/// TitleAnimationIn sets it back to 1.
	/// </summary>
	public GameObject CurrentScore;
	private Text _currentScoreText;
	public GameObject BestScore;
	private  Text _bestScoreText;

	
	public GiftProgress GiftProgress;
	/// <summary>
	/// If this is left empty, Awake finds the button by child name under GameOverScreen.
	/// </summary>
	public AdRewardedButton AdRewardButton;
	public GiftButton GiftButton;
	public GiftButton DailyGiftButton;
	public CharacterBuyButton CharacterBuyButton;
	public InventoryManager inventoryManager;

	private Sequence _screenSequence;

    void Awake()
    { 
        TitleScreen.SetActive(false);
        PlayingScreen.SetActive(false);
        GameOverScreen.SetActive(false);
        PausedScreen.SetActive(false);
        CoinsRewardScreen.gameObject.SetActive(false);
        PauseButton.SetActive(false);
        CurrentScore.SetActive(false); 
        Coins.SetActive(true);
        
		// CurrentScore was just deactivated, so this lookup passes true to include inactive
		// objects; the lookups below leave it out and find a Text only on active objects.
		_currentScoreText = CurrentScore.GetComponentInChildren<Text>(true);
		_totalCoinsText = Coins.GetComponentInChildren<Text>();
        _bestScoreText = BestScore.GetComponentInChildren<Text>();     
		_coinsEarnedCounterText = CoinsEarnedCounter.GetComponentInChildren<Text>();

		// Buscar el anuncito de recompensa en el Game Over
		if (AdRewardButton == null) AdRewardButton = GameOverScreen.transform.Find("OldAdRewardedButton").GetComponent<AdRewardedButton>();

		inventoryManager.gameObject.SetActive(false);
    }

    public void updateScore(int score)
    {
		// Zero blanks the label and skips the pulse, and the blank label makes the next call skip
		// the comparison below.
		if (score == 0) {
			_currentScoreText.text = string.Empty;
			return; // no continues
		}

		// The pulse is relative. At scale 1, a rising score tweens to 1.5 and back; if the label
		// showed 12 and the new score is 10, the sign flips and it tweens to 0.5 and back.
		float pulsedScale = 0.5f;
		// The old value is read before the last line overwrites it; int.Parse needs the label to
		// hold an integer, which holds because this method only writes score.ToString() or an
		// empty string.
		if (_currentScoreText.text != string.Empty && int.Parse(_currentScoreText.text) > score)
		{
			pulsedScale *= -1f;
		}

		// Rewinding resets any running pulse to its starting scale first, so quick changes don't
		// stack relative offsets.
		CurrentScore.transform.DORewind();
		// Two 0.15s yoyo loops go out and back in 0.3s.
		CurrentScore.transform.DOScale(pulsedScale, 0.15f).SetRelative().SetLoops(2, LoopType.Yoyo);
		_currentScoreText.text = score.ToString();
    }

	/// <summary>
	/// Uppercased either way; otherwise bestScore fills the placeholder of the localized format.
	/// </summary>
	public void UpdateBestScore(int bestScore, bool newBest = false)
	{
		if (newBest) {
			_bestScoreText.text = ScriptLocalization.GameOver.NewBest.ToUpper();
		} else {
			_bestScoreText.text = string.Format(ScriptLocalization.GameOver.BestScore, bestScore).ToUpper();
		}
	}

	public void updateCoin(int coins) {
		_totalCoinsText.text = coins.ToString ();
	}
		
	public void updateGameEarnedCoins(int coins) {
		_coinsEarnedCounterText.text = "+ " + coins;
	}

	public void PlayDefaultButtonSound() {
		defaultClicSound.Play ();
	}

	public void PlayPlayButtonSound() {
		playButtonSound.Play ();
	}

	/// <summary>
	/// First title reveal, with input still blocked; only TitleAnimationIn makes the title
	/// interactable.
	/// </summary>
	public void IntroAnimationIn(TweenCallback callback) {
		TitleScreen.SetActive (true);

		TitleScreen.GetComponent<CanvasGroup> ().interactable = false;
		Image titleImage = TitleScreen.transform.Find ("TitleImage").GetComponent<Image> ();
		CanvasGroup playButton = TitleScreen.transform.Find ("PlayButton").GetComponent<CanvasGroup> ();
		CanvasGroup buttonsLayout = TitleScreen.transform.Find ("ButtonsLayout").GetComponent<CanvasGroup> ();

		// This sets the global default, so every tween created later without its own ease uses
		// OutSine.
		DOTween.defaultEaseType = Ease.OutSine;
		// Each From() fade runs from alpha 0 up to the part's current alpha. Timeline: title 0.3
		// to 2.3s, play button 0.8 to 1.6s, layout and coins 0.3 to 1.8s, callback at 2.3s.
		DOTween.Sequence ()
			.AppendInterval (0.3f)
			.Append (titleImage.DOFade (0f, 2f).From ())			// Titulo fade-in 2 segundo
			.Join (playButton.DOFade (0f, 0.8f).From ().SetDelay(0.5f))		// play button fade-in 0.8 segundo
			.Join (buttonsLayout.DOFade (0f, 1.5f).From ())	// ButtonsLayout fade-in 1.5 segundo
			.Join (Coins.GetComponent<CanvasGroup> ().DOFade (0f, 1.5f).From ())	// Mostrar las monedas
			.AppendCallback (callback);
	}
		
	/// <summary>
	/// Fades the parts back to 1 over 0.2s, undoing the 0 alpha that TitleAnimationOut leaves.
	/// </summary>
	public void TitleAnimationIn() {
		TitleScreen.SetActive (true);

		TitleScreen.GetComponent<CanvasGroup> ().interactable = true;
		CurrentScore.SetActive(false);
		CurrentScore.GetComponent<CanvasGroup> ().alpha = 1;

		// 1 - TitleScreen fades aparece
		Image titleImage = TitleScreen.transform.Find ("TitleImage").GetComponent<Image> ();
		CanvasGroup playButton = TitleScreen.transform.Find ("PlayButton").GetComponent<CanvasGroup> ();
		CanvasGroup buttonsLayout = TitleScreen.transform.Find ("ButtonsLayout").GetComponent<CanvasGroup> ();

		DOTween.Sequence ()
			.Append (titleImage.DOFade (1.0f, 0.2f))
			.Join (playButton.DOFade (1.0f, 0.2f))
			.Join (buttonsLayout.DOFade (1.0f, 0.2f));
	}

	/// <summary>
	/// Input is blocked before the fade so the buttons can't be pressed mid-transition. The play
	/// button starts 0.1s late and runs 0.35s, so the completion fires at 0.45s.
	/// </summary>
	public void TitleAnimationOut(TweenCallback callback = null) {
		TitleScreen.GetComponent<CanvasGroup> ().interactable = false;
		Image titleImage = TitleScreen.transform.Find ("TitleImage").GetComponent<Image> ();
		CanvasGroup playButton = TitleScreen.transform.Find ("PlayButton").GetComponent<CanvasGroup>();
		CanvasGroup buttonsLayout = TitleScreen.transform.Find ("ButtonsLayout").GetComponent<CanvasGroup> ();

		_screenSequence = DOTween.Sequence ()
			.Append (buttonsLayout.DOFade (0f, 0.2f))
			.Join (titleImage.DOFade (0f, 0.2f))
			.Join (playButton.DOFade (0f, 0.35f).SetDelay(0.1f))
			.AppendCallback(() => TitleAnimationOutComplete(callback));
	}

	/// <summary>
	/// The callback runs at once, without waiting for the 0.2s fade of the pause button.
	/// </summary>
	private void TitleAnimationOutComplete(TweenCallback callback = null) {
		TitleScreen.SetActive (false);
		PauseButton.SetActive (true);
		PauseButton.GetComponent<CanvasGroup>().alpha = 0f;
		PauseButton.GetComponent<CanvasGroup>().DOFade (1f, 0.2f);

		if (callback != null) {
			callback ();
		}
	}

	public void PlayingAnimationIn() {
		PlayingScreen.SetActive (true);
		CurrentScore.SetActive (true);
		Coins.SetActive (true);
    }

    /// <summary>
    /// No callback is passed, so this only deactivates the playing screen.
    /// </summary>
    public void PlayingAnimationOut()
    {
		PlayingAnimationOutComplete();
    }
    
	private void PlayingAnimationOutComplete(TweenCallback callback = null)
    {
        PlayingScreen.SetActive(false);
		if (callback != null) callback();
    }
	
	/// <summary>
	/// The pause button fades out but stays active. The alphas are reset to 1 because
	/// GameOverAnimationOut leaves them at 0 and a From() fade ends at the current alpha; without
	/// the reset the parts would stay invisible.
	/// </summary>
	public void GameOverAnimationIn() {

		// Buton pause fade out 0.2 segundos
		PauseButton.GetComponent<CanvasGroup>().DOFade (0f, 0.2f);

		GameOverScreen.SetActive (true);
		CurrentScore.SetActive (true);
		CoinsEarnedCounter.SetActive (true);
		Coins.SetActive (true);
		GameOverScreen.GetComponent<CanvasGroup> ().interactable = true;

		CanvasGroup buttonsLayout = GameOverScreen.transform.Find ("ButtonsLayout").GetComponent<CanvasGroup> ();
		CanvasGroup panel = GameOverScreen.transform.Find ("Panel").GetComponent<CanvasGroup> ();
		CanvasGroup giftProgress = GameOverScreen.transform.Find ("GiftProgress").GetComponent<CanvasGroup> ();
		CanvasGroup bestScore = BestScore.GetComponent<CanvasGroup> ();
		CanvasGroup coinsEarnedCounter = CoinsEarnedCounter.GetComponent<CanvasGroup> ();
		buttonsLayout.alpha = 1f;
		bestScore.alpha = 1f;
		coinsEarnedCounter.alpha = 1f;
		panel.alpha = 1f;
		giftProgress.alpha = 1f;

		// Best score fades over 1s while the other four fade over 0.2s, all starting at 0.5s.
		_screenSequence = DOTween.Sequence ()
			.AppendInterval (0.5f) // Mantener visible
			.Append(bestScore.DOFade (0f, 1f).From()) // 1 segundo
			.Join(coinsEarnedCounter.DOFade (0f, 0.2f).From())
			.Join(giftProgress.DOFade (0f, 0.2f).From ())
			.Join(panel.DOFade (0f, 0.2f).From ())
			.Join (buttonsLayout.DOFade (0f, 0.2f).From());
	}

	/// <summary>
	/// Joining onto an empty sequence starts all six fades at time 0, so the completion runs at
	/// 0.2s.
	/// </summary>
	public void GameOverAnimationOut(TweenCallback callback = null) {
		GameOverScreen.GetComponent<CanvasGroup> ().interactable = false;
		CanvasGroup buttonsLayout = GameOverScreen.transform.Find ("ButtonsLayout").GetComponent<CanvasGroup> ();
		CanvasGroup bestScore = BestScore.GetComponent<CanvasGroup> ();
		CanvasGroup coinsEarnedCounter = CoinsEarnedCounter.GetComponent<CanvasGroup> ();
		CanvasGroup currentScore = CurrentScore.GetComponent<CanvasGroup> ();
		CanvasGroup panel = GameOverScreen.transform.Find ("Panel").GetComponent<CanvasGroup> ();
		CanvasGroup giftProgress = GameOverScreen.transform.Find ("GiftProgress").GetComponent<CanvasGroup> ();

		_screenSequence = DOTween.Sequence ()
			.Join(bestScore.DOFade (0f, 0.2f))
			.Join(coinsEarnedCounter.DOFade (0f, 0.2f))
			.Join(giftProgress.DOFade (0f, 0.2f))
			.Join(panel.DOFade (0f, 0.2f))
			.Join (buttonsLayout.DOFade (0f, 0.2f))
			.Join(currentScore.DOFade (0f, 0.2f))
			.AppendCallback(() => GameOverAnimationOutComplete(callback));
	}

	/// <summary>
	/// The screen's CanvasGroup stays non-interactable until GameOverAnimationIn enables it again.
	/// </summary>
	private void GameOverAnimationOutComplete(TweenCallback callback = null) {
		GameOverScreen.SetActive (false);
		CoinsEarnedCounter.SetActive (false);
		if (callback != null) callback ();
	}
}
