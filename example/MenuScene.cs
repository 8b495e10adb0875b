// The host's part, in place of Unity's scene file and inspector: builds the scene "menu" with every
// script of the game on its object and its fields set. Sprites are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DalmeRex;
using TacticalAI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class MenuScene
{
    // Lists the scene in the build settings and loads it on a 2340x1080 screen, as a player does at launch.
    public static void Load()
    {
        // Registers the build callback only on the first call, so calling Load again reloads index
        // 0 rather than adding a second entry.
        if (Host.scenes.Count == 0) Host.scenes.Add(("menu", Build));
        Screen.currentResolution = new Resolution { width = 2340, height = 1080 };
        // LoadScene only records index 0 as pending; the Frame that follows runs Build, then wakes
        // the scripts and gives them their first Start and Update.
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    /// <summary>
    /// Runs inside the host's scene load, which holds back Awake and OnEnable until it returns, so
    /// every field set here is in place before any script wakes. Objects are created here in the
    /// order in which their scripts get Start and Update each frame.
    /// </summary>
    public static void Build()
    {
        var camera = Go("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<vp_FPCamera>();
        var recoil = camera.AddComponent<RecoilScript>();
        recoil.shakeSpeed = 10;
        recoil.totalShakeTime = 0.5f;

        var music = Go<MusicController>("Music");
        // Both sources sit on the Music object; the menu's music field below is given this same
        // menu source.
        music.menu = music.gameObject.AddComponent<AudioSource>();
        music.game = music.gameObject.AddComponent<AudioSource>();
        Go<QualityAuto>("Quality");
        Go<GameCenterInit>("GameCenter");

        var game = Go<GameController>("GameController");
        game.weaponSelect = game.gameObject.AddComponent<vp_FPWeaponHandler>();
        game.weaponSelect.CurrentWeaponIndex = 1;
        game.inventory = game.gameObject.AddComponent<vp_PlayerInventory>();
        // The inventory keys its counts by this very instance, since Object equality is by
        // reference; another vp_ItemType named Bullets would read 0.
        game.bulletsType = new vp_ItemType { name = "Bullets" };

        var barricade = Go<Barricade>("Barricade");
        var bars = Go<RotationBlock>("Bars", barricade.gameObject).gameObject;
        barricade.barHealth = Go<Image>("HealthBar", bars);
        barricade.barArmor = Go<Image>("ArmorBar", bars);
        barricade.redEffect = Go<Image>("RedEffect", barricade.gameObject);
        // Alpha 0 keeps the red overlay invisible at start; the screen command prints it as alpha
        // 0.
        barricade.redEffect.color = new Color(1, 1, 1, 0);

        Go<BattleSearch>("BattleSearch");
        var spawn = Go<SpawnZombie>("Spawn");
        // Prefab marks the zombie as an asset: it is left out of Host.Objects and
        // FindObjectOfType, and its scripts never wake, so only copies made by Instantiate act in
        // the scene.
        spawn.unitPrefabs = new[] { Prefab(Go<BaseScript>("Zombie").gameObject) };
        spawn.teamId = 1;
        spawn.enemyTeamsId = new[] { 0 };
        Go<ScoreForDestroy>("Dummy");
        // The two dummies differ only in this flag; GameController.DummyDestroyed gives 2 points
        // for a center shot and 1 otherwise.
        Go<ScoreForDestroy>("DummyCenter").centerShot = true;

        var stats = Go<WeaponStats>("WeaponStats");
        // Each weapon has three entries in charMin and charMax, one per characteristic row that
        // Page builds; the Rifle, for example, starts at levels 2, 1, 1 and tops out at 8, 6, 8.
        stats.weapons = new[]
        {
            new WeaponStats.Weapon { name = "Pistol", soldOnStart = true, infiniteAmmo = true, charMin = new[] { 1, 1, 1 }, charMax = new[] { 8, 8, 8 } },
            new WeaponStats.Weapon { name = "Rifle", charMin = new[] { 2, 1, 1 }, charMax = new[] { 8, 6, 8 } },
            new WeaponStats.Weapon { name = "Shotgun", charMin = new[] { 3, 2, 1 }, charMax = new[] { 8, 8, 4 } },
        };
        // WeaponCharacteristic reads characteristicsCost[itemLevel] only while itemLevel is below
        // itemLevelMax, so eight prices cover levels 0 to 7, up to the highest charMax of 8.
        stats.characteristicsCost = new float[] { 50, 100, 150, 200, 300, 400, 500, 700 };

        var canvas = Go("MenuCanvas");
        var menu = Go<MenuController>("Menu");
        menu.menuCanvas = canvas;
        menu.weaponStats = stats;
        menu.music = music.menu;
        menu.costsWeapon = new[] { 0, 500, 1200 };
        menu.costsAmmo = new[] { 0, 50, 80 };
        menu.capacity = new[] { 12, 30, 8 };
        // Sprites carry the weapon names, so the screen command shows Pistol, Rifle or Shotgun
        // where a weapon picture is drawn.
        menu.imageWeapon = stats.weapons.Select(w => new Sprite { name = w.name }).ToArray();
        menu.startPanel = Go("StartPanel", canvas);
        menu.locationPanel = Go("LocationPanel", canvas);
        // Only the start and location panels begin visible; the others, and the shop and missions
        // below, start inactive, so their scripts wake only when shown.
        menu.modePanel = Go("ModePanel", canvas, false);
        menu.weaponPanel = Go("WeaponPanel", canvas, false);
        menu.loadingPanel = Go("LoadingPanel", canvas, false);
        menu.difPanel = Go("DifPanel", canvas, false);
        menu.money = new[] { Go<Text>("Money", canvas) };
        // Three locations, each costing 1000 times its index: 0, 1000 and 2000.
        menu.locations = Enumerable.Range(0, 3).Select(i => Location(i, menu.locationPanel)).ToArray();
        menu.startWorldPrefab = Prefab(Go("StartWorld"));
        menu.soundBuy = Prefab(Go<AudioSource>("SoundBuy").gameObject);
        menu.soundRepair = Prefab(Go<AudioSource>("SoundRepair").gameObject);
        // These two sprite names are what the screen command prints for each bar segment, as in
        // [on on off off off off off off].
        menu.IconSegmentOn = new Sprite { name = "on" };
        menu.IconSegmentOff = new Sprite { name = "off" };

        // Inactive at start, so its Start runs after the menu has built its pages.
        var shop = Go<NewWeaponShopController>("Shop", canvas, false);
        menu.shopController = shop;
        shop.weaponsId = new List<int> { 0, 1, 2 };
        // Eight prices, as many as the segments Bar builds for each stat.
        shop.statCost = new[] { 100, 200, 300, 400, 500, 600, 700, 800 };
        // These fields are private on the shop, so they go through Set by their exact field names.
        Set(shop, "container", Go("Pages", shop.gameObject).transform);
        Set(shop, "prefabShopItem", Page());
        Set(shop, "healthBar", Bar("HealthStat", shop.gameObject));
        Set(shop, "armorBar", Bar("ArmorStat", shop.gameObject));
        Set(shop, "healthButton", Go<Button>("HealthUpgrade", shop.gameObject));
        Set(shop, "armorButton", Go<Button>("ArmorUpgrade", shop.gameObject));
        Set(shop, "healthText", Go<Text>("HealthCost", shop.gameObject));
        Set(shop, "armorText", Go<Text>("ArmorCost", shop.gameObject));
        Set(shop, "healthMoney", Go("HealthMoney", shop.gameObject));
        Set(shop, "armorMoney", Go("ArmorMoney", shop.gameObject));
        // The shop gets the very sprite objects that the menu holds.
        Set(shop, "IconSegmentOn", menu.IconSegmentOn);
        Set(shop, "IconSegmentOff", menu.IconSegmentOff);
        Set(shop, "secondaryWeaponPreview", Go<Image>("SecondaryWeapon", shop.gameObject, false));
        Go<Button>("ShotgunOffer", shop.gameObject).gameObject.AddComponent<ShopWeaponPersonal>().NUM = 2;

        var missions = Go<MissionController>("Missions", canvas, false);
        missions.container = missions.transform;
        // Twenty-five buttons, Level1 to Level25, all built locked; numbering from 1 matches the
        // CurrentLevel and LastLevel preferences in GameController, which default to 1.
        missions.levelList = Enumerable.Range(1, 25).Select(i => Level(i, missions.gameObject)).ToArray();

        var noMoney = Go<NoMoneyWindow>("NoMoney");
        noMoney.window = Go("NoMoneyPanel", noMoney.gameObject, false);
        Go<Button>("Retry", noMoney.window);

        var showHide = Go<ShowHide>("GameUI");
        showHide.menu = new[] { shop.gameObject, noMoney.window };
        showHide.btn1 = Go<Button>("CloseButton", showHide.gameObject).gameObject;
        showHide.btn2 = Go<Button>("BackButton", showHide.gameObject).gameObject;
        showHide.btnN = new[] { Go<Button>("MuteButton", showHide.gameObject).gameObject };

        Go<SceneSwaper>("SceneSwaper");
    }

    // The prefab of one shop page.
    static GameObject Page()
    {
        // The page root has no parent; marking it as a prefab at the end takes in every object
        // under it.
        var item = Go<ShopWeaponItem>("WeaponPage");
        var page = item.gameObject;
        item.imageWeapon = Go<Image>("Picture", page);
        // This name is the item's own Text field, not the object's name.
        item.name = Go<Text>("Name", page);
        item.weaponCostText = Go<Text>("WeaponCost", page);
        item.btnWeapon = Go<Button>("BuyWeapon", page).gameObject;
        item.btnSelect = Go<Button>("Select", page).gameObject;
        item.ammoPanel = Go("AmmoPanel", page);
        item.bulletCostText = Go<Text>("BulletCost", item.ammoPanel);
        item.bulletText = Go<Text>("Bullets", item.ammoPanel);
        item.btnBullet = Go<Button>("BuyBullet", item.ammoPanel).gameObject;
        // Three rows, one for each entry of a weapon's charMin and charMax.
        item.characteristics = Enumerable.Range(0, 3).Select(i =>
        {
            var row = Go<WeaponCharacteristic>("Characteristic" + i, page);
            row.bar = Bar("Level", row.gameObject);
            row.costText = Go<Text>("Cost", row.gameObject);
            row.buyButton = Go<Button>("Upgrade", row.gameObject).gameObject;
            return row;
        }).ToArray();
        return Prefab(page);
    }

    static GalleryItem Location(int i, GameObject parent)
    {
        // Object names count from 1, so index 0 gives Location1 with cost 0.
        var location = Go("Location" + (i + 1), parent);
        return new GalleryItem { cost = 1000 * i, buyButton = Go<Button>("BuyLocation" + (i + 1), location), costText = Go<Text>("LocationCost" + (i + 1), location) };
    }

    static GameObject Level(int number, GameObject parent)
    {
        var button = Go<Button>("Level" + number, parent);
        button.interactable = false;
        // The number is set, but its Text starts inactive, so a locked button shows only the lock
        // image.
        Go<Text>("Text", button.gameObject, false).text = number.ToString();
        Go<Image>("Image", button.gameObject).sprite = new Sprite { name = "lock" };
        return button.gameObject;
    }

    static Transform Bar(string name, GameObject parent)
    {
        var bar = Go(name, parent);
        // Segments are named Segment0 to Segment7; the screen command recognizes a bar by a first
        // child named Segment0 and prints it on one line.
        for (int i = 0; i < 8; i++) Go<Image>("Segment" + i, bar);
        return bar.transform;
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the active flag, so when scripts are synced the flag is judged
        // against the parent's state.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Go<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        // The component is added after the active flag is set, so on an inactive object its Awake
        // waits until the object is shown.
        return Go(name, parent, active).AddComponent<T>();
    }

    static GameObject Prefab(GameObject go)
    {
        Host.Prefab(go);
        return go;
    }

    // A serialized private field, as the inspector sets it.
    static void Set(object target, string field, object value)
    {
        // GetField with these flags misses a private field declared on a base class; for that or a
        // misspelled name it returns null and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
