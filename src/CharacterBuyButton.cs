/*
 * Each frame compares the saved coin total with characterCost and puts the buy button into one of
 * three states: buyable, a countdown of coins still needed, or disabled with the texts left as
 * they were. UpdateView returns whether the button should be shown, and a click buys a random
 * character only in the buyable state.
 */
using UnityEngine;
using UnityEngine.UI;
using ProgressStat = Datas.Progress.ProgressStat;
using ProgressStatType = Datas.Progress.ProgressStat.ProgressStatType;

public class CharacterBuyButton : MonoBehaviour
{
    public int characterCost = 200;
    public Text NewCharText;
    public Text WaitText;
    public Button _button;
    public float percentBeforeDisplay = .75f;

    private bool willDisplay;
    private bool available;
    public string WaitingText = "ONLY {0} COINS TO GO!";
    public string AvailableText = "WIN A PRIZE!";

    public bool UpdateView()
    {
        willDisplay = false;

        var coins = DataService.Instance.SaveData.totalCoins;

        if (coins >= characterCost)
        {
            willDisplay = true;
            NewCharText.enabled = true;
            WaitText.enabled = false;
            _button.interactable = true;
            available = true;
        }
        else if (coins >= (int)(characterCost * percentBeforeDisplay))
        {
            willDisplay = true;
            WaitText.enabled = true;
            WaitText.text = string.Format(WaitingText, characterCost - coins);
            NewCharText.enabled = false;
            _button.interactable = false;
            available = false;
        }
        else
        {
            willDisplay = false;
            _button.interactable = false;
            available = false;
        }

        return willDisplay;
    }

    // Use this for initialization
	void Start ()
	{
	    _button.onClick.AddListener(OnButtonClicked);
	}

    private void OnButtonClicked()
    {
        // available mirrors the last UpdateView result, which Update refreshes every frame.
        if (!available)
        {
            return;
        }
        GameManager.Instance.BuyRandomCharacter();
    }


	void Update ()
	{
	    UpdateView();
	}
}
