/*
 * Runs a gift-reward popup: Show stores amount and type and activates the object, OnEnable fades
 * in and pops the gift, and the first click shakes it open and credits coins through GameManager.
 * For box and progress gifts, or with no HZIncentivizedAd ready, the screen then closes itself;
 * otherwise it offers reward and OK buttons. The reward button tries AdTrial, then
 * HZIncentivizedAd, and a completed ad calls RewardCompleted, which credits the amount again and
 * closes. Failed or skipped ads restore both buttons so the player can retry or leave.
 */
using Adtrial;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class CoinsRewardScreen : MonoBehaviour
{
    private Image _backgroundImage;

    public Transform coinsEarnImage;

    public Transform giftImage;

    public Text coinText;

    public ParticleSystem particuleEmitter;

    public Button button;
    public Button RewardButton;
    public Button OkButton;

    public Color BackgroundColor = new Color(80f / 255f, 63f / 255f, 99f / 255f);

    void Awake()
    {
        HZIncentivizedAd.Fetch(); //refetch so that the ad appears when needed

        button.onClick.AddListener(OnButtonClicked);
        RewardButton.onClick.AddListener(OnRewardButtonClicked);
        OkButton.onClick.AddListener(OnOkButtonClicked);
        _backgroundImage = GetComponent<Image>();
    }

    private GameManager.RewardCoinsType _rewardType;
    /// <summary>
    /// Holds 99 until Show overwrites it, so enabling the object without Show credits 99.
    /// </summary>
    private int _coinsAmount = 99;

    /// <summary>
    /// Values are written before SetActive(true), which runs OnEnable and the intro; on an already
    /// active object this updates values without replaying it.
    /// </summary>
    public void Show(int coinsAmount = 20, GameManager.RewardCoinsType rewardType = GameManager.RewardCoinsType.videoAds)
    {
        _coinsAmount = coinsAmount;
        _rewardType = rewardType;
        coinText.text = string.Format("+{0}", coinsAmount);
        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // Resets buttons and emitter on every enable, since each flow ends by deactivating the
        // object wherever they were left.
        particuleEmitter.Stop();
        button.gameObject.SetActive(true);
        RewardButton.gameObject.SetActive(false);
        OkButton.gameObject.SetActive(false);
        // Color is a struct, so this zeroes the alpha in the BackgroundColor field itself and the
        // image starts transparent.
        BackgroundColor.a = 0;
        _backgroundImage.color = BackgroundColor;

        var sequence = DOTween.Sequence();

        sequence
            .Append(_backgroundImage.DOFade(1f, 0.2f))
            .Append(giftImage.DOScale(0f, 0f))
            .Append(giftImage.DOScale(2f, 0.5f).SetEase(Ease.OutBack))
            .AppendCallback(() => {
                // Started as its own endless tween so the sequence can complete; PlayAnimation
                // removes it with giftImage.DOKill.
                giftImage.DOScale(1.8f, 1f).SetLoops(-1, LoopType.Yoyo);
            });


    }

    void OnButtonClicked()
    {
        button.gameObject.SetActive(false);
        PlayAnimation();
    }

    public void PlayAnimation()
    {
        coinsEarnImage.gameObject.SetActive(false);
        // Kills the gift's endless yoyo and any tweens left on the coins image before the new
        // sequence animates them.
        giftImage.DOKill();
        coinsEarnImage.DOKill();
        var sequence = DOTween.Sequence();

        sequence
            .Append(giftImage.DOShakeRotation(1.5f, new Vector3(0, 0, 30), 30, 30, false))
            .Append(giftImage.DOScale(0f, 0.2f))
            .AppendCallback(() => {
                // First crediting of the coins, after the gift shrinks; RewardCompleted credits
                // the same amount a second time.
                GameManager.Instance.RewardCoins(_coinsAmount, _rewardType);
            })
            .AppendCallback(() => { coinsEarnImage.gameObject.SetActive(true); })
            .AppendCallback(() => { particuleEmitter.Emit(_coinsAmount); })
            .AppendCallback(() => { GetComponent<Image>().DOColor(Color.white, .1f); })
            .Append(coinsEarnImage.GetComponent<CanvasGroup>().DOFade(1f, 0f))
            .Append(coinsEarnImage.DOScale(0.8f, .5f).From().SetEase(Ease.OutBack))
            .AppendCallback(() => {
                coinsEarnImage.DOScale(0.8f, 0.8f)
                    .SetLoops(-1, LoopType.Yoyo);
            });

        // Box and progress gifts, or no ready HZIncentivizedAd, wait 2 s and close by themselves;
        // any other type with an ad ready offers the reward button, then OK about 1 s later.
        if ((_rewardType == GameManager.RewardCoinsType.boxGift) ||
            _rewardType == GameManager.RewardCoinsType.progressGift ||
            !HZIncentivizedAd.IsAvailable())
        {
            sequence
           .AppendInterval(2f)
           .Append(coinsEarnImage.GetComponent<CanvasGroup>().DOFade(0f, .5f))
           .Append(_backgroundImage.DOFade(0f, .2f))
           .AppendCallback(() => { gameObject.SetActive(false); });
        } else
        {
            sequence.AppendCallback(() =>
            {
                RewardButton.gameObject.SetActive(true);
            })
            .Append(RewardButton.transform.DOScale(0f, .4f).From().SetEase(Ease.OutBack))
            .AppendInterval(1f)
            .AppendCallback(() =>
            {
                OkButton.gameObject.SetActive(true);
            })
            .Append(OkButton.transform.DOScale(0f, .1f).From());
        }
    }

    void OnRewardButtonClicked()
    {
        OkButton.gameObject.SetActive(false);
        RewardButton.gameObject.SetActive(false);
        // AdTrial is tried first when Available and CheckAd both pass; otherwise HZIncentivizedAd,
        // and with neither the buttons return at once.
        if (AdTrial.Instance.Available && AdTrial.Instance.CheckAd())
        {
            ShowRewardedAdTrial();
        } else if (HZIncentivizedAd.IsAvailable())
        {
            ShowRewardedAdHeyzap();
        } else
        {
            OkButton.gameObject.SetActive(true);
            RewardButton.gameObject.SetActive(true);
        }
    }

    private void ShowRewardedAdTrial()
    {
        // Each result handler, and the failed-request branch below, detaches all three handlers,
        // so a later try subscribes them once rather than twice.
        AdTrial.OnAdNoReward += OnAdTrialResultAdNoReward;
        AdTrial.OnNoAdAvailable += OnAdTrialResultNoAd;
        AdTrial.OnAdRewarded += OnAdTrialResultAdRewarded;

        bool adRequestIsSent = AdTrial.Instance.RequestAd();
        if (!adRequestIsSent)
        { // AdTrial has internal errors
            OkButton.gameObject.SetActive(true);
            RewardButton.gameObject.SetActive(true);
            removeAdTrialListener();
        }
    }

    void OnAdTrialResultNoAd()
    { // User wanted to see an ad but there were no ads available.
        OkButton.gameObject.SetActive(true);
        RewardButton.gameObject.SetActive(true);
        removeAdTrialListener();
    }

    void OnAdTrialResultAdNoReward()
    { // User closed the ad before completing it.
        OkButton.gameObject.SetActive(true);
        RewardButton.gameObject.SetActive(true);
        removeAdTrialListener();
    }

    void OnAdTrialResultAdRewarded()
    { // Reward the user here.
        RewardCompleted();
        removeAdTrialListener();
    }

    void removeAdTrialListener()
    {
        AdTrial.OnAdNoReward -= OnAdTrialResultAdNoReward;
        AdTrial.OnNoAdAvailable -= OnAdTrialResultNoAd;
        AdTrial.OnAdRewarded -= OnAdTrialResultAdRewarded;
    }

    private void ShowRewardedAdHeyzap()
    {
        // Freezes game time while the ad is shown and restores it on hide; a complete result
        // doubles the reward, while a failed or incomplete one brings both buttons back.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
        {

            if (state.Equals("show"))
            {
                Time.timeScale = 0f;
            }
            if (state.Equals("hide"))
            {
                Time.timeScale = 1f;
            }
            if (state.Equals("click"))
            {
            }
            if (state.Equals("failed"))
            {
                OkButton.gameObject.SetActive(true);
                RewardButton.gameObject.SetActive(true);
            }
            if (state.Equals("incentivized_result_complete"))
            {
                RewardCompleted();
            }
            if (state.Equals("incentivized_result_incomplete"))
            {
                OkButton.gameObject.SetActive(true);
                RewardButton.gameObject.SetActive(true);
            }
        };

       // Set the listener if you need to listen for events.
        HZIncentivizedAd.SetDisplayListener(listener);
        HZIncentivizedAd.Show();
    }

    /// <summary>
    /// 보상 완료, 코인 2배 보상 애니메이션 실행
    /// </summary>
    public void RewardCompleted()
    {
        // Second credit of the same amount and type, making the total twice the gift; OK is hidden
        // because this sequence closes the screen itself.
        GameManager.Instance.RewardCoins(_coinsAmount, _rewardType);
        OkButton.gameObject.SetActive(false);
        coinText.text = string.Format("+{0}", _coinsAmount * 2);
        // default '20', multiple '2', so display '40'
        var sequence = DOTween.Sequence();

        sequence
            .AppendInterval(.5f)
            .AppendCallback(() => { particuleEmitter.Emit(_coinsAmount); })
            .Append(coinsEarnImage.GetComponent<CanvasGroup>().DOFade(1f, 0f))
            .Append(coinsEarnImage.DOScale(0.8f, .5f).From().SetEase(Ease.OutBack))
            .AppendCallback(() => {
                coinsEarnImage.DOScale(0.8f, 0.8f)
                    .SetLoops(-1, LoopType.Yoyo);
            })
            .AppendInterval(2f)
           .Append(coinsEarnImage.GetComponent<CanvasGroup>().DOFade(0f, .5f))
           .Append(_backgroundImage.DOFade(0f, .2f))
           .AppendCallback(() => { gameObject.SetActive(false); });
    }

    void OnOkButtonClicked()
    {
        // Closes without further credit, then deactivates, so the next Show starts fresh through
        // OnEnable.
        var sequence = DOTween.Sequence();

        sequence
           .AppendCallback(() => { OkButton.gameObject.SetActive(false); })
           .Append(coinsEarnImage.GetComponent<CanvasGroup>().DOFade(0f, .5f))
           .Append(_backgroundImage.DOFade(0f, .2f))
           .AppendCallback(() => { gameObject.SetActive(false); });
    }
}
