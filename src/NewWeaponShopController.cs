/*
 * Runs the weapon shop screen: it builds one page per weapon id, shows one page at a time, and
 * sells the health and armor stat upgrades. InitShop must fill weapons before Start, ChangePage or
 * UpdateWeapons run, because they all index that array. Weapon ownership, prices and spare ammo
 * come from MenuController.Instance, and the current page's ShopWeaponItem is refreshed from there
 * on every page change. Stat levels live in PlayerPrefs under HealthStat and ArmorStat and are
 * read again on each use. Each stat level picks its price from statCost, and the level is also how
 * many bar segments are lit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewWeaponShopController : MonoBehaviour {

    [Header("References")]
    [SerializeField]
    Transform container;

    [SerializeField]
    GameObject prefabShopItem;

    [Header("References/PlayerStats")]
    [SerializeField]
    Transform healthBar;

    [SerializeField]
    Transform armorBar;

    [SerializeField]
    Button healthButton;

    [SerializeField]
    Button armorButton;

    [SerializeField]
    Text healthText;

    [SerializeField]
    Text armorText;

    [SerializeField]
    GameObject healthMoney;

    [SerializeField]
    GameObject armorMoney;

    [SerializeField]
    Sprite IconSegmentOn;

    [SerializeField]
    Sprite IconSegmentOff;

    [Header("References/SecondaryWeapon")]
    [SerializeField]
    Image secondaryWeaponPreview;

    /// <summary>
    /// Indexed by the current stat level, so levels 0 to 7 need an entry; level 8 hides the buy
    /// controls.
    /// </summary>
    [Header("Stats")]
    public int[] statCost;

    /// <summary>
    /// Index into weapons of the one visible page; it stays 0 after InitShop, which matches the
    /// only page left active there.
    /// </summary>
    int currentPage = 0;
    [HideInInspector]
    public ShopWeaponItem[] weapons;

    public List<int> weaponsId = new List<int>();
    [HideInInspector]
    public int secondaryWeapon = -1;

    private void Start()
    {
        UpdateBar(healthBar, PlayerPrefs.GetInt("HealthStat", 0));
        UpdateBar(armorBar, PlayerPrefs.GetInt("ArmorStat", 0));
        // Starts at 1, so weapons[0] is never picked here; the first owned weapon after it becomes
        // the secondary preview.
        for (int i = 1; i< weapons.Length; i++)
        {
            bool weaponBought = MenuController.Instance.weaponsBought[weapons[i].NUM];
            if (weaponBought)
            {
                secondaryWeapon = weapons[i].NUM;
                secondaryWeaponPreview.gameObject.SetActive(true);
                secondaryWeaponPreview.sprite = weapons[i].imageWeapon.sprite;
                break;
            }
        }
        UpdateButtons();
    }

    public void CheckBuyItem()
    {
        weapons[currentPage].CheckBuy();

    }
    public void UpdateWeapons()
    {
        int current = currentPage;
        weapons[current].isbuy = MenuController.Instance.weaponsBought[weapons[current].NUM];
        weapons[current].weaponCost = MenuController.Instance.costsWeapon[weapons[current].NUM];
        weapons[current].bulletCost = MenuController.Instance.costsAmmo[weapons[current].NUM];
        int bulletcount = MenuController.Instance.ammoExtra[weapons[current].NUM];
        // The spare ammo is split into full magazines at the old size plus loose rounds, then
        // rebuilt at the new size. With 25 rounds and a size of 10: count 2, remainder 5; if the
        // size becomes 12, the total is 5 + 24 = 29.
        int count = Mathf.FloorToInt(bulletcount / weapons[current].bulletMagSize);
        bulletcount -= weapons[current].bulletMagSize * count;
        weapons[current].bulletMagSize = MenuController.Instance.GetCurrentMagSize(weapons[current].NUM);
        bulletcount += weapons[current].bulletMagSize * count;
        weapons[current].bulletcount = bulletcount;
        // The rescaled total is written back so the menu's ammo count matches what the page shows.
        MenuController.Instance.ammoExtra[weapons[current].NUM] = bulletcount;
        weapons[current].UpdateUI();
        UpdateButtons();
    }

    public void ChangePage(int dif = 0)
    {
        weapons[currentPage].gameObject.SetActive(false);
        currentPage += dif;
        // Adding the length before the modulo wraps both ways: on page 0 of 5 with dif -1, (-1 +
        // 5) % 5 = 4. A dif of 0 just refreshes the current page.
        currentPage = (currentPage + weapons.Length) % weapons.Length;
        weapons[currentPage].gameObject.SetActive(true);
        UpdateWeapons();
        bool weaponBought = MenuController.Instance.weaponsBought[weapons[currentPage].NUM];
        bool isGame = MenuController.Instance.isGame;
        // The weapon whose NUM is 32 is never made secondary here, and the preview is not changed
        // while MenuController reports isGame.
        if (weaponBought && (weapons[currentPage].NUM + 1 != 33) && !isGame)
        {
            secondaryWeapon = weapons[currentPage].NUM;
            secondaryWeaponPreview.gameObject.SetActive(true);
            secondaryWeaponPreview.sprite = weapons[currentPage].imageWeapon.sprite;
        }
    }

    public void BuyHealthUpgrade()
    {
        int health = PlayerPrefs.GetInt("HealthStat", 0);
        // statCost is indexed by the current level; UpdateButtons hides this button at level 8,
        // which keeps the index in range.
        if (MenuController.Instance.currentMoney>= statCost[health])
        {
            MenuController.Instance.currentMoney -= statCost[health];
            health++;
            PlayerPrefs.SetInt("HealthStat", health);
            MenuController.Instance.RefreshGalleryView();
            UpdateBar(healthBar, health);
            UpdateButtons();
        }
        else
        {
            NoMoneyWindow.Instance.OpenWindow(null);
        }
    }
    public void BuyArmorUpgrade()
    {
        int armor = PlayerPrefs.GetInt("ArmorStat", 0);
        if (MenuController.Instance.currentMoney >= statCost[armor])
        {
            MenuController.Instance.currentMoney -= statCost[armor];
            armor++;
            PlayerPrefs.SetInt("ArmorStat", armor);
            MenuController.Instance.RefreshGalleryView();
            UpdateBar(armorBar, armor);
            UpdateButtons();

        }
        else
        {
            NoMoneyWindow.Instance.OpenWindow(null);
        }
    }
    public void UpdateButtons()
    {
        int health = PlayerPrefs.GetInt("HealthStat", 0);
        int armor = PlayerPrefs.GetInt("ArmorStat", 0);
        // At level 8 the price text, button and money icon are hidden, and nothing here shows them
        // again.
        if (health < 8)
        {
            healthText.text = statCost[health].ToString();
        }
        else
        {
            healthButton.gameObject.SetActive(false);
            healthText.gameObject.SetActive(false);
            healthMoney.SetActive(false);
        }
        if (armor < 8)
        {
            armorText.text = statCost[armor].ToString();
        }
        else
        {
            armorButton.gameObject.SetActive(false);
            armorText.gameObject.SetActive(false);
            armorMoney.SetActive(false);
        }
    }

    public void UpdateBar(Transform bar, int value)
    {
        for (int i= 0; i< bar.childCount;i++)
        {
            // Segment i is lit when i + 1 <= value, so a value of 3 lights children 0 to 2 and
            // turns every other child off. Each child needs an Image component.
            if (i+1<= value)
            {
                bar.GetChild(i).gameObject.GetComponent<Image>().sprite = IconSegmentOn;
            }
            else
            {
                bar.GetChild(i).gameObject.GetComponent<Image>().sprite = IconSegmentOff;
            }
        }
    }

    public void InitShop()
    {
        // Creates one page per id, in list order; only the first one starts active.
        weapons = new ShopWeaponItem[weaponsId.Count];
        int i = 0;
        foreach (int weaponId in weaponsId)
        {
            GameObject go = Instantiate(prefabShopItem);
            go.transform.SetParent(container, false);
            ShopWeaponItem item = go.GetComponent<ShopWeaponItem>();
            item.Init(weaponId);
            weapons[i] = item;
            go.SetActive(i == 0);
            i++;
        }
    }
}
