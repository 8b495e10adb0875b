using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgradable characteristic on a shop page; its buy button calls item.BuyItem with its row.
/// </summary>
public class WeaponCharacteristic : MonoBehaviour
{
    public int itemLevel;
    public int itemStart;
    public int itemLevelMax;
    public ShopWeaponItem item;
    public WeaponStats stats;

    [Header("References")]
    public Transform bar;
    public Text costText;
    public GameObject buyButton;

    public void UpdateUI()
    {
        MenuController.Instance.shopController.UpdateBar(bar, itemLevel);
        bool canUpgrade = itemLevel < itemLevelMax;
        buyButton.SetActive(canUpgrade);
        if (canUpgrade)
        {
            costText.text = stats.characteristicsCost[itemLevel].ToString();
        }
    }
}
