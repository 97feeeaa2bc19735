using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the coins reward screen once its wait has passed since the last gift. Which profile time it
/// uses (lastFreeGift or lastDailyGift) is set per button.
/// </summary>
public class GiftButton : MonoBehaviour
{
    public enum GiftType
    {
        free,
        daily
    }

    public GiftType giftType;
    public float waitHours = 1f;
    public int coins = 20;

    private Button _button;

    void Start()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnButtonClicked);
    }

    void Update()
    {
        _button.interactable = Now() - LastGift >= waitHours * 3600f;
    }

    private int LastGift
    {
        get { return giftType == GiftType.daily ? DataService.Instance.SaveData.lastDailyGift : DataService.Instance.SaveData.lastFreeGift; }
        set
        {
            if (giftType == GiftType.daily)
                DataService.Instance.SaveData.lastDailyGift = value;
            else
                DataService.Instance.SaveData.lastFreeGift = value;
        }
    }

    // Seconds since the Unix epoch, as SaveData.firstLaunchDate
    private static int Now()
    {
        return (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
    }

    void OnButtonClicked()
    {
        LastGift = Now();
        DataService.Instance.Save();
        GameManager.Instance.uiController.CoinsRewardScreen.Show(coins);
    }
}
