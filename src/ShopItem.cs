/*
 * Shows one purchasable character in the shop. Awake finds the child images and texts by name and
 * hooks the buy button to a non-consumable purchase of purchaseID. Each frame, Update redraws the
 * item as locked, owned or selected from the owned and selected flags. Clicking the item itself
 * selects an owned, unselected character through the game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public GameManager.Characters character; 
    public bool owned;
    public bool selected;

    public string purchaseID;

    public Material grayScaleUi;

    [HideInInspector]
    public Image itemImage;
    [HideInInspector]
    public Image _lockerImage;
    [HideInInspector]
    public Text itemNameText;

    [HideInInspector]
    public GameObject _itemPriceGO;
    [HideInInspector]
    public Text itemPriceText;

    [HideInInspector]
    public Image _checkMarkImage;

    public Button BuyButton;
    Button button;

    void Awake()
    {
        // Child names must match exactly: transform.Find returns null for a missing child, and the
        // GetComponent call on it then throws.
        itemImage = transform.Find("ItemImage").GetComponent<Image>();
        _lockerImage = transform.Find("LockerImage").GetComponent<Image>();
        itemNameText = transform.Find("ItemNameText").GetComponent<Text>();
        _itemPriceGO = transform.Find("PriceObject").gameObject;
        itemPriceText = _itemPriceGO.transform.Find("PriceTxt").GetComponent<Text>();
        _checkMarkImage = transform.Find("CheckMarkImage").GetComponent<Image>();

        BuyButton.onClick.AddListener(OnBuyButtonClicked);
    }

    void OnBuyButtonClicked()
    {
        PurchaseManager.Instance.BuyNonConsumable(purchaseID);
    }

    // Set State Methods //
    public void SetSelected()
    {
        itemImage.color = Color.white;
        itemImage.material = null;

        _lockerImage.gameObject.SetActive(false);
        _itemPriceGO.SetActive(false);
        _checkMarkImage.gameObject.SetActive(true);
    }
    public void SetOwn()
    {
        itemImage.color = Color.white;
        itemImage.material = null;

        _lockerImage.gameObject.SetActive(false);
        _itemPriceGO.SetActive(false);
        _checkMarkImage.gameObject.SetActive(false);

    }
    public void SetLocked()
    {
        // Locked leaves the color unchanged and only swaps in the gray-scale material; SetSelected
        // and SetOwn clear the material and reset the color to white.
        itemImage.material = grayScaleUi;

        _lockerImage.gameObject.SetActive(true);
        _itemPriceGO.SetActive(true);
        _checkMarkImage.gameObject.SetActive(false);
    }

    void Update()
    {
        // Because this runs every frame, a change to owned or selected made elsewhere shows on the
        // next frame with no extra call.
        if (!owned)
        {
            SetLocked();
        }
        else
        {
            if(selected)
            {
                SetSelected();
            }
            else
            {
                SetOwn();
            }
        }
    }

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(TaskOnClick);
    }

    // CLICKING ON THE ITEM //
    void TaskOnClick()
    {
        if (owned && !selected)
        {
            GameManager.Instance.SelectCharacter(character, true);
        } 
    }}
