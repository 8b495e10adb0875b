/*
 * Runs one weapon's page in the shop. Init binds it to a weapon id, and the controller fills in
 * its prices, ownership and ammo before UpdateUI draws them. Characteristic upgrades are charged
 * here and saved in PlayerPrefs for each weapon and stat. Buying the weapon or its ammo is passed
 * to MenuController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWeaponItem : MonoBehaviour
{
    NewWeaponShopController shop;
    public WeaponStats.Weapon weapon;
    [Header("Stats")]
    public int NUM;
    public float weaponCost;
    public bool isbuy = false;
    public bool isSelect = false;
    [Header("Stats/bullets")]
    public int bulletcount;
    public float bulletCost;
    public int bulletMagSize;
    [Header("References")]
    public Image imageWeapon;
    public Text weaponCostText;
    public Text bulletCostText;
    public Text bulletText;

    public GameObject ammoPanel;
    public GameObject btnWeapon;
    public GameObject btnBullet;
    public GameObject btnSelect;
    public Text name;
    public WeaponCharacteristic[] characteristics;

    private void Awake()
    {
    }

    public void BuyItem(int id)
    {
        MenuController menu = MenuController.Instance;
        // The price depends on the characteristic's current level, looked up in
        // characteristicsCost, and is rounded when it is subtracted from the money.
        float price = menu.weaponStats.characteristicsCost[characteristics[id].itemLevel];
        if (price<= menu.currentMoney)
        {
            menu.currentMoney -= Mathf.RoundToInt(price);
            characteristics[id].itemLevel++;
            characteristics[id].UpdateUI();
            // Keys look like "ItemLevel5_2" for NUM 5 and characteristic 2; UpdateUI reads the
            // same key back.
            PlayerPrefs.SetInt("ItemLevel"+NUM + "_" + id, characteristics[id].itemLevel);
            menu.shopController.UpdateWeapons();
            UpdateUI();
        }
        else
        {
            NoMoneyWindow.Instance.OpenWindow(null);
        }
    }
    public void UpdateUI()
    {
        // This is where shop gets set, so UpdateUI must run before CheckBuy calls shop.ChangePage.
        shop = MenuController.Instance.shopController;
        for (int i = 0; i< characteristics.Length; i++)
        {
            WeaponCharacteristic characteristic = characteristics[i];
            characteristic.itemStart = weapon.charMin[i];
            // A saved level wins over the default; if none is saved, the weapon's charMin value is
            // used.
            characteristic.itemLevel = PlayerPrefs.GetInt("ItemLevel" + NUM + "_" + i, characteristics[i].itemStart);
            characteristic.itemLevelMax = weapon.charMax[i];
            characteristic.item = this;
            characteristic.stats = MenuController.Instance.weaponStats;
            characteristic.UpdateUI();
        }
        // The ammo panel shows only for an owned weapon with limited ammo.
        bool isAmmo = (isbuy && !weapon.infiniteAmmo);
        ammoPanel.SetActive(isAmmo);
        if (isAmmo)
        {
             bulletCostText.text = bulletCost.ToString();
             bulletText.text = bulletcount.ToString();
             btnBullet.SetActive(isAmmo);
        }
        weaponCostText.text = weaponCost.ToString();
        btnWeapon.SetActive(!isbuy);
        btnWeapon.GetComponent<Button>().interactable = true;
    }

    public void CheckBuy()
    {
        // Priced as Buy() buys: ammo for an owned weapon, else the weapon.
        if (MenuController.Instance.currentMoney >= (isbuy ? bulletCost : weaponCost))
        {
            Buy();
        }
        else
        {
            // Buy is passed to the window as a callback.
            NoMoneyWindow.Instance.OpenWindow(Buy);
        }
        // ChangePage with no argument keeps the same page and reloads its data from
        // MenuController.
        shop.ChangePage();
    }

    public void Buy()
    {
        if (isbuy)
        {
            MenuController.Instance.OnBuyAmmo(NUM);
        }
        else
        {
            MenuController.Instance.OnBuyWeapon(NUM);
        }
    }

    public void Select()
    {
        
        UpdateUI();
        // Like ChangePage, this skips the weapon whose NUM is 32, so it is never marked as
        // selected.
        if ((NUM + 1) == 33)
            return;
        if (isbuy)
        {
            isSelect = true;
        }
    }

    public void BuyWeapon()
    {
        if (weaponCost <= MenuController.Instance.currentMoney)
        {
            MenuController.Instance.OnBuyWeapon(NUM);

            isbuy = true;
            btnBullet.SetActive(true);
            btnWeapon.SetActive(false);
            Select();
            UpdateUI();
        }
    }
    
    public void BuyBullet()
    {
        if (bulletCost <= MenuController.Instance.currentMoney)
        {
            // The text is set from the count before the purchase; the UpdateUI call below rewrites
            // it.
            bulletText.text = bulletcount.ToString();
            MenuController.Instance.OnBuyAmmo(NUM);

            UpdateUI();
        }
        else
        {
            NoMoneyWindow.Instance.OpenWindow(null);
        }
    }

    public void Init(int id)
    {
        print("init " + id);
        // NUM is the id that the controller later uses to index MenuController's arrays.
        weapon = MenuController.Instance.weaponStats.GetWeapon(id);
        NUM = id;
        imageWeapon.sprite = MenuController.Instance.imageWeapon[id];
        name.text = weapon.name;
    }
}
