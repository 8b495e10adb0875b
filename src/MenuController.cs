/*
 * Runs the main menu and the shop, keeping money, unlocked locations, modes, weapons and extra
 * ammo in PlayerPrefs. One scene serves both the menu and a game run: OnStartGame saves all state,
 * sets "isMenu" to 0 and reloads scene 0. On that reload, Start hides the menu canvas and sets
 * isGame instead of building the menu. Purchases subtract through currentMoney, which saves the
 * balance and refreshes the money labels, and then call RefreshGalleryView. Other objects reach
 * the shared controller through Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MenuController : MonoBehaviour
{
    static MenuController _instance;
    /// <summary>
    /// Returns the first MenuController in the scene, or adds one to a new GameObject when none
    /// exists. It caches the result and looks again once the cached object is destroyed, since
    /// Unity's == null is then true.
    /// </summary>
    public static MenuController Instance
    {
        get
        {
            if (_instance == null)
            {

                _instance = FindObjectOfType<MenuController>();
                if (_instance == null)
                {
                    GameObject container = new GameObject("MenuController");
                    _instance = container.AddComponent<MenuController>();
                }
            }
            return _instance;
        }
    }
    public int[] DamageWeapon;


    public int _currentMoney;
    public int currentMoney
    {
        get { return _currentMoney; }
        // Every assignment, including += and -=, saves "money" and rewrites each label in money,
        // so that array must be assigned before the first set in Start.
        set
        {
            _currentMoney = value;
            PlayerPrefs.SetInt("money", _currentMoney);
            foreach (var m in money) m.text = currentMoney.ToString();
        }
    }

    public int currentLevel; // Выбранный

    public int currentMode; // Выбранный

    public int currentDif; // Выбранный


    [Header("Locations")]
    public GalleryItem[] locations;


    [Header("Other")]
    public Object startWorldPrefab;
    GameObject startWorld;


    public bool[] modeBought; // купленные


    public bool[] weaponsBought; // купленные

    public int[] costsWeapon;
    public int[] costsAmmo;
    public int[] ammoExtra;
    public int[] capacity;

    public GameObject menuCanvas;

    public NewWeaponShopController shopController;
    public WeaponStats weaponStats;
    public GameObject startPanel, locationPanel, modePanel, weaponPanel, loadingPanel, difPanel;
    public Sprite[] imageWeapon;

    public Text[] money;

    public AudioSource music;

    public bool isGame;

    int weaponCount;

    public GameObject soundRepair;
    public GameObject soundBuy;

    public Sprite IconSegmentOn, IconSegmentOff;

    bool isAdsLoaded;

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }

    void Start()
    {
        currentMoney = PlayerPrefs.GetInt("money", 0);

        // weaponCount sizes weaponsBought and ammoExtra and bounds the later loops over ammoExtra.
        weaponCount = weaponStats.GetWeaponsCount();



        for (int i = 0; i < locations.Length; i++)
        {
            // Location 0 is always owned; others use 1-based keys, e.g. index 2 reads
            // "3levelBought".
            locations[i].isBought = (i < 1) || PlayerPrefs.GetInt((i + 1) + "levelBought", 0) == 1;
        }

        // Mode count is fixed at 4; mode 0 is free and keys are 1-based like locations.
        modeBought = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            modeBought[i] = (i < 1) || PlayerPrefs.GetInt((i + 1) + "modeBought", 0) == 1;
        }



        weaponsBought = new bool[weaponCount];
        ammoExtra = new int[weaponCount];
        for (int i = 0; i < weaponCount; i++)
        {
            // Weapon keys are 0-based, e.g. index 2 reads "2weaponBought"; an infiniteAmmo weapon
            // gets 99999 extra ammo whatever was saved.
            weaponsBought[i] = weaponStats.GetWeapon(i).soldOnStart || PlayerPrefs.GetInt(i + "weaponBought", 0) == 1;
            ammoExtra[i] = weaponStats.GetWeapon(i).infiniteAmmo ? 99999 : PlayerPrefs.GetInt(i + "ammoExtra", 0);
        }

        shopController.InitShop();

        for (var i = 0; i < shopController.weapons.Length; i++)
        {
            // Magazine sizes are set after InitShop and before UpdateWeapons, each chosen by the
            // weapon's NUM, not its array position.
            shopController.weapons[i].bulletMagSize = GetCurrentMagSize(shopController.weapons[i].NUM);
        }

        shopController.UpdateWeapons();



        // OnStartGame sets isMenu to 0 before reloading for a run; the menu UI, preview world and
        // panel setup below are then skipped.
        if (PlayerPrefs.GetInt("isMenu", 1) == 0)
        {
            menuCanvas.SetActive(false);
            isGame = true;
            return;
        }

        loadingPanel.SetActive(!isAdsLoaded);

        startWorld = Instantiate(startWorldPrefab) as GameObject;

        isGame = false;

        Time.timeScale = 1.0f;
        UnityEngine.Input.simulateMouseWithTouches = true;
        menuCanvas.SetActive(true);

        SwitchToCorrectWindow();


        startPanel.SetActive(true);
        loadingPanel.SetActive(false);



        currentLevel = PlayerPrefs.GetInt("level", 1);


        // fromGame is one-shot: the menu opens straight on the shop and the flag is cleared so the
        // next load shows the start panel.
        if (PlayerPrefs.GetInt("fromGame", 0) == 1)
        {
            shopController.gameObject.SetActive(true);
            startPanel.SetActive(false);
            PlayerPrefs.SetInt("fromGame", 0);
        }
    }

    public void AddMoney(int val)
    {
        // Goes through Instance so a button on any object credits the shared controller.
        MenuController.Instance.RewardMoney(val);
    }

    public void ClearPrefs()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("menu");
    }

    public void CheatWin()
    {
        // Puts team 0 one point above team 1, marks the tutorial done and ends the game at once.
        if (MenuController.Instance.isGame)
        {
            GameController.Instance.teamScores[0] = GameController.Instance.teamScores[1] + 1.0f;
            PlayerPrefs.SetInt("tutorial", 1);
            GameController.Instance.GameOverNow();


        }
    }


    void OnAdsLoad(bool obj)
    {
        isAdsLoaded = true;
        startPanel.SetActive(true);
        loadingPanel.SetActive(false);

    }


    public void LoadLevel(int level)
    {
        // Saved under "CurrentLevel", a different key from the "level" that OnStartGame writes
        // from currentLevel.
        PlayerPrefs.SetInt("CurrentLevel", level);
        OnStartGame();
    }

    public void UpdateWeapon(int id)
    {
        RefreshGalleryView();
    }

    public int GetCurrentMagSize(int i)
    {
        // i is a weapon NUM: with no matching weapon the size is 1. A match returns capacity[i],
        // indexed by NUM, e.g. NUMs {3, 5} with i = 5 stop the search at position 1 but return
        // capacity[5].
        int find = 0;
        for (; find < shopController.weapons.Length; find++)
        {
            if (shopController.weapons[find].NUM == i)
            {
                break;
            }
        }
        if (find >= shopController.weapons.Length)
        {
            return 1;
        }
        else
        {
            var ItemLevel = PlayerPrefs.GetInt("ItemLevel" + i + "" + 0, shopController.weapons[find].characteristics[0].itemStart);

            return Instance.capacity[i];
        }
    }

    void SwitchToCorrectWindow()
    {
        if (isGame) return;
        // menuWindow is read once and reset to 0; 0 shows the start panel, 2 the weapon panel, and
        // any other value leaves both hidden.
        var w = PlayerPrefs.GetInt("menuWindow", 0);
        PlayerPrefs.SetInt("menuWindow", 0);

        startPanel.SetActive(w == 0);
        weaponPanel.SetActive(w == 2);

        modePanel.SetActive(false);
        difPanel.SetActive(false);
    }


    public void RefreshGalleryView()
    {
        for (int i = 0; i < locations.Length; i++)
        {

            // Unbought locations show a buy button, clickable only when the cost is affordable.
            locations[i].buyButton.gameObject.SetActive(!locations[i].isBought);
            locations[i].buyButton.interactable = locations[i].cost <= currentMoney;
            locations[i].costText.text = locations[i].cost.ToString();
        }

        shopController.UpdateWeapons();
    }


    public void SelectGallery(int level)
    {
        currentLevel = level;
        RefreshGalleryView();
    }

    public void SelectMode(int mode)
    {
        currentMode = mode;
    }

    public void SelectDif(int dif)
    {
        // Choosing a difficulty saves it and starts a run at level 1 at once.
        currentDif = dif;
        PlayerPrefs.SetInt("dif", currentDif);
        LoadLevel(1);
    }

    public void OnBuyGallery(int level)
    {
        if (locations[level].cost > currentMoney) return;
        Instantiate(soundBuy, Camera.main.transform.position, Quaternion.identity);
        currentMoney -= locations[level].cost;
        locations[level].isBought = true;
        PlayerPrefs.SetInt((level + 1) + "levelBought", 1);

        RefreshGalleryView();
    }

    public void OnBuyMode(int mode)
    {
        // Every mode costs a fixed 500; all four mode keys are rewritten, not only the one bought.
        if (500 > currentMoney) return;
        Instantiate(soundBuy, Camera.main.transform.position, Quaternion.identity);
        currentMoney -= 500;
        modeBought[mode] = true;
        for (int i = 0; i < modeBought.Length; i++)
        {
            PlayerPrefs.SetInt((i + 1) + "modeBought", modeBought[i] ? 1 : 0);
        }
        RefreshGalleryView();
    }

    public void Repair(int cost = 100)
    {
        // Only during a run, and it needs a Barricade in the scene. The full cost is charged even
        // if less than 10 HP is missing: HP 95 of 100 heals to 100 for the same cost.
        if (!isGame) return;
        if (cost > currentMoney) return;
        Barricade barricade = FindObjectOfType<Barricade>();
        if (barricade.HP >= barricade.maxHP) return;
        Instantiate(soundRepair, Camera.main.transform.position, Quaternion.identity);
        currentMoney -= cost;
        RefreshGalleryView();
        barricade.HP = Mathf.Min(barricade.HP + 10f, barricade.maxHP);

    }

    public void OnBuyWeapon(int id)
    {

        if (costsWeapon[id] > currentMoney) return;

        // After buying, every weapon and ammo key is rewritten from the arrays.
        currentMoney -= costsWeapon[id];
        weaponsBought[id] = true;

        for (int i = 0; i < weaponsBought.Length; i++)
        {
            PlayerPrefs.SetInt(i + "weaponBought", weaponsBought[i] ? 1 : 0);
        }

        for (int i = 0; i < weaponCount; i++)
        {

            PlayerPrefs.SetInt(i + "ammoExtra", ammoExtra[i]);
        }
        shopController.UpdateWeapons();
        RefreshGalleryView();
        UpdateWeapon(id);
        Instantiate(soundBuy, Camera.main.transform.position, Quaternion.identity);
    }

    public void OnBuyAmmo(int id)
    {

        if (costsAmmo[id] > currentMoney)
        {
            NoMoneyWindow.Instance.OpenWindow(null);
            return;
        }


        currentMoney -= costsAmmo[id];

        // id is both an array index and the NUM given to GetCurrentMagSize, so the two numberings
        // must agree. One purchase adds one magazine, e.g. capacity 30 turns 10 extra into 40.
        ammoExtra[id] += GetCurrentMagSize(id);

        if (isGame)
        {
            // CurrentWeaponIndex is treated as 1-based, so index 1 loads ammoExtra[0]; bullets are
            // refilled for the held weapon, which need not be the one bought.
            var w = GameController.Instance.weaponSelect.CurrentWeaponIndex;
            GameController.Instance.inventory.SetItemCount(GameController.Instance.bulletsType, 0);
            GameController.Instance.inventory.TryGiveItems(GameController.Instance.bulletsType, ammoExtra[w - 1]);
        }
        for (int i = 0; i < weaponCount; i++)
        {
            PlayerPrefs.SetInt(i + "ammoExtra", ammoExtra[i]);
        }
        shopController.UpdateWeapons();
        RefreshGalleryView();
        UpdateWeapon(id);
        Instantiate(soundBuy, Camera.main.transform.position, Quaternion.identity);
    }

    public void RewardMoney()
    {

        // Saves and redisplays the balance without changing it.
        PlayerPrefs.SetInt("money", currentMoney);
        RefreshGalleryView();
    }

    public void RewardMoney(int value)
    {
        currentMoney += value;
        PlayerPrefs.SetInt("money", currentMoney);
        RefreshGalleryView();
    }

    public void OnCheatMoney()
    {
        currentMoney += 100000;
        PlayerPrefs.SetInt("money", currentMoney);
        RefreshGalleryView();
    }

    public void OnCheatReset()
    {
        // After DeleteAll, isMenu falls back to 1, so the reloaded scene opens the menu.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Application.LoadLevel(0);
    }

    public void CloseShop()
    {
        // In the menu this opens the difficulty panel; in a run it resumes play.
        if (!isGame)
        {
            difPanel.SetActive(true);
        }
        else
        {
            GameController.Instance.OnResumeClick();
        }
    }
    public void OnStartGame()
    {
        if (!isGame)
        {
            Destroy(startWorld);
            PlayerPrefs.SetInt("money", currentMoney);
            PlayerPrefs.SetInt("level", currentLevel);
            PlayerPrefs.SetInt("mode", currentMode);
            PlayerPrefs.SetInt("dif", currentDif);
            // Each run starts on weapon 0; the chosen secondary weapon is saved separately.
            PlayerPrefs.SetInt("weapon", 0);

            PlayerPrefs.SetInt("SecondaryWeapon", shopController.secondaryWeapon);
            print(shopController.secondaryWeapon);

            for (int i = 0; i < locations.Length; i++)
            {
                PlayerPrefs.SetInt((i + 1) + "levelBought", locations[i].isBought ? 1 : 0);
            }

            for (int i = 0; i < modeBought.Length; i++)
            {
                PlayerPrefs.SetInt((i + 1) + "modeBought", modeBought[i] ? 1 : 0);
            }

            for (int i = 0; i < weaponsBought.Length; i++)
            {
                PlayerPrefs.SetInt(i + "weaponBought", weaponsBought[i] ? 1 : 0);
            }

            for (int i = 0; i < weaponCount; i++)
            {
                PlayerPrefs.SetInt(i + "ammoExtra", ammoExtra[i]);
            }
            // The reloaded scene reads isMenu 0 in Start and starts the run.
            PlayerPrefs.SetInt("isMenu", 0);
            PlayerPrefs.Save();

            loadingPanel.SetActive(true);
            Application.LoadLevel(0);
        }
        else
        {
            GameController.Instance.OnResumeClick();
        }
    }

    void OnDestroy()
    {
    }

    public void BackShop()
    {
        if (!isGame)
        {
            startPanel.SetActive(true);
        }
        else
        {
            GameController.Instance.OnResumeClick();
        }
    }


    public void GetReward()
    {
        RewardMoney(100);
    }

    public void GetRewardNM()
    {
        // Grants the same 100 as GetReward.
        RewardMoney(100);
    }

}
