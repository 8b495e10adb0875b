/*
 * Runs the example game end to end under xUnit. Each test starts from empty PlayerPrefs, a time
 * scale of 1 and a freshly loaded menu scene, then calls the menu, shop, barricade and game
 * methods directly and checks active objects, texts and saved keys. Frames are stepped by hand
 * through Host.Frame, so a test steps a frame before checking anything that a scene load, a game
 * start or a timed effect changes. The helper properties look their objects up again on every
 * access, so they keep pointing into the current scene after a reload.
 */
using System.Linq;
using CryptoTools;
using TacticalAI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene with no saved game and drives it as the example does.
public class GameTests
{
    /// <summary>
    /// PlayerPrefs is a static dictionary shared by all tests, so it is cleared first or one test's
    /// saved money and purchases would leak into the next; the time scale is reset because the
    /// pause tests leave it at 0.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        MenuScene.Load();
    }

    /// <summary>
    /// These are computed on each read rather than stored, so after Reload they return the new
    /// scene's instances instead of destroyed ones.
    /// </summary>
    static MenuController Menu => MenuController.Instance;
    static NewWeaponShopController Shop => Menu.shopController;
    /// <summary>
    /// Page relies on only one weapon page being active at a time, which
    /// ShopPaging_WrapsBothWaysAndPicksTheSecondaryWeapon asserts.
    /// </summary>
    static ShopWeaponItem Page => Find<ShopWeaponItem>();
    static bool WindowOpen => NoMoneyWindow.Instance.window.activeSelf;

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// First throws when no object has the name, so a renamed scene object fails the test at the
    /// lookup.
    /// </summary>
    static GameObject Named(string name) => Host.Objects.First(g => g.name == name);

    static string TextOf(string name) => Named(name).GetComponent<Text>().text;

    /// <summary>
    /// Counts the child images of a stat bar whose sprite is named on; for example, a saved
    /// HealthStat of 3 is expected to light 3 of them.
    /// </summary>
    static int Lit(Transform bar) => Enumerable.Range(0, bar.childCount).Count(i => bar.GetChild(i).GetComponent<Image>().sprite.name == "on");

    /// <summary>
    /// For example, Frames(0.1f, 12) advances 1.2 seconds of game time in twelve equal steps.
    /// </summary>
    static void Frames(float seconds, int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    static void Reload()
    {
        // The frame after LoadScene lets the load complete before anything is checked, matching
        // Unity, where LoadScene takes effect at the next frame.
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    static void OpenShop()
    {
        Shop.gameObject.SetActive(true);
        Host.Frame();
    }

    static void StartGame()
    {
        // Difficulty 0 is chosen and one frame is stepped so the game scene is running before the
        // test goes on.
        Menu.SelectDif(0);
        Host.Frame();
    }

    [Fact]
    public void MenuStart_RestoresTheSavedGameAndBuildsTheShop()
    {
        PlayerPrefs.SetInt("money", 700);
        PlayerPrefs.SetInt("1weaponBought", 1);
        PlayerPrefs.SetInt("2ammoExtra", 16);
        PlayerPrefs.SetInt("2levelBought", 1);
        PlayerPrefs.SetInt("menuWindow", 2);
        Reload();
        Assert.Equal("700", TextOf("Money"));
        // Weapon 0 is expected to count as bought with no key saved, and the 1weaponBought key
        // marks weapon index 1, so weapon keys use the index as their prefix.
        Assert.Equal(new[] { true, true, false }, Menu.weaponsBought);
        Assert.Equal(new[] { 99999, 0, 16 }, Menu.ammoExtra);
        // Only 2levelBought was set, yet location index 1 is expected bought and index 2 not, so
        // location keys count from one.
        Assert.Equal(new[] { true, true, false }, Menu.locations.Select(l => l.isBought));
        Assert.Equal(new[] { 0, 1, 2 }, Shop.weapons.Select(w => w.NUM));
        Assert.Equal(new[] { 12, 30, 8 }, Shop.weapons.Select(w => w.bulletMagSize));
        // The saved menuWindow value 2 is expected to reopen the weapon panel.
        Assert.True(Menu.weaponPanel.activeSelf);
        Assert.False(Menu.isGame);
    }

    [Fact]
    public void MenuStart_AfterAGameOpensTheShop_InTheGameHidesTheMenu()
    {
        PlayerPrefs.SetInt("fromGame", 1);
        Reload();
        Assert.True(Shop.gameObject.activeSelf);
        Assert.False(Menu.startPanel.activeSelf);
        // The fromGame flag is expected to be cleared once used, so the shop opens only on the
        // first menu load after a game.
        Assert.Equal(0, PlayerPrefs.GetInt("fromGame"));
        PlayerPrefs.SetInt("isMenu", 0);
        Reload();
        Assert.True(Menu.isGame);
        Assert.False(Menu.menuCanvas.activeSelf);
    }

    [Fact]
    public void ShopPaging_WrapsBothWaysAndPicksTheSecondaryWeapon()
    {
        PlayerPrefs.SetInt("2weaponBought", 1);
        PlayerPrefs.SetInt("HealthStat", 3);
        Reload();
        OpenShop();
        Assert.Equal(3, Lit(Named("HealthStat").transform));
        Assert.Equal(2, Shop.secondaryWeapon);
        // From the first page, stepping back wraps to the last page (2), and stepping forward from
        // there wraps to page 0.
        Shop.ChangePage(-1);
        Assert.Equal(2, Page.NUM);
        Shop.ChangePage(1);
        Assert.Equal(0, Page.NUM);
        Assert.Single(Shop.weapons, w => w.gameObject.activeSelf);
    }

    [Fact]
    public void ShopPaging_RescalesWholeMagazinesToTheNewSize()
    {
        OpenShop();
        Shop.weapons[1].bulletMagSize = 10;
        Menu.ammoExtra[1] = 25;
        Menu.capacity[1] = 12;
        Shop.ChangePage(1);
        // The expected 29 fits 25 rounds read as two whole magazines of 10 plus 5 loose, with each
        // whole magazine regrown to the new size of 12: 2 × 12 + 5 = 29.
        Assert.Equal(29, Menu.ammoExtra[1]);
        Assert.Equal(29, Page.bulletcount);
    }

    [Fact]
    public void BuyingWeapons_FromThePageTheOfferAndTheMenu()
    {
        Menu.RewardMoney(3200);
        OpenShop();
        Shop.ChangePage(1);
        Page.CheckBuy();
        Assert.True(Menu.weaponsBought[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("1weaponBought"));
        Assert.False(Page.btnWeapon.activeSelf);
        Assert.True(Page.ammoPanel.activeSelf);
        Shop.ChangePage(1);
        Page.BuyWeapon();
        Shop.ChangePage();
        Assert.True(Page.isbuy);
        Assert.Equal(1, PlayerPrefs.GetInt("2weaponBought"));
        Find<ShopWeaponPersonal>().BuyWeapon();
        Assert.True(Menu.weaponsBought[2]);
        // Of the 3200 given, 300 is expected to remain after all three purchase paths have run.
        Assert.Equal(300, Menu.currentMoney);
    }

    [Fact]
    public void BuyingAmmo_PaysTheAmmoPrice_AndFillsTheWeaponInHandInTheGame()
    {
        PlayerPrefs.SetInt("1weaponBought", 1);
        Reload();
        Menu.RewardMoney(100);
        OpenShop();
        Shop.ChangePage(1);
        // Weapon 1 is already owned here, so CheckBuy is expected to give it 30 spare rounds
        // instead of opening the no-money window.
        Page.CheckBuy();
        Assert.False(WindowOpen);
        Assert.Equal(30, Menu.ammoExtra[1]);
        Assert.Equal(30, PlayerPrefs.GetInt("1ammoExtra"));
        Page.BuyBullet();
        // The 100 given is expected to be exactly one ammo purchase, which adds 30 rounds.
        Assert.Equal(0, Menu.currentMoney);
        Assert.Equal(60, Menu.ammoExtra[1]);

        PlayerPrefs.SetInt("isMenu", 0);
        Reload();
        GameController game = GameController.Instance;
        game.weaponSelect.CurrentWeaponIndex = 2;
        Menu.RewardMoney(50);
        Menu.OnBuyAmmo(1);
        // The expected 90 fits the 60 spare rounds saved in the menu plus one 30-round purchase
        // made in the game with the 50 given.
        Assert.Equal(90, game.inventory.GetItemCount(game.bulletsType));
    }

    [Fact]
    public void NotEnoughMoney_OpensTheWindow_AndRetryBuysAfterAReward()
    {
        OpenShop();
        Shop.ChangePage(1);
        Page.CheckBuy();
        Assert.True(WindowOpen);
        Assert.False(Menu.weaponsBought[1]);
        // Five rewards are expected to cover the weapon's price exactly, since the money is back
        // at 0 once Retry completes the purchase.
        for (int i = 0; i < 5; i++) Menu.GetReward();
        NoMoneyWindow.Instance.Retry();
        Assert.False(WindowOpen);
        Assert.True(Menu.weaponsBought[1]);
        Assert.Equal(0, Menu.currentMoney);

        // Each purchase is tried with no money. Each must reopen the window, and the checks after
        // the loop expect none of them to change the item level, the stats, the ammo or the money.
        foreach (System.Action buy in new System.Action[] { () => Page.BuyItem(0), Page.BuyBullet, Shop.BuyHealthUpgrade, Shop.BuyArmorUpgrade, () => Menu.OnBuyAmmo(1) })
        {
            buy();
            Assert.True(WindowOpen);
            NoMoneyWindow.Instance.Retry();
        }
        Assert.Equal(2, Page.characteristics[0].itemLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("HealthStat") + PlayerPrefs.GetInt("ArmorStat"));
        Assert.Equal(0, Menu.ammoExtra[1]);
        Assert.Equal(0, Menu.currentMoney);
    }

    [Fact]
    public void WeaponUpgrade_StartsAtTheWeaponsMinimum_PaysThatLevelsPriceAndIsSaved()
    {
        PlayerPrefs.SetInt("money", 1000);
        Reload();
        OpenShop();
        WeaponCharacteristic row = Page.characteristics[0];
        Assert.Equal(1, row.itemLevel);
        Page.BuyItem(0);
        // With 1000 saved, the first upgrade of row 0 costs 100. It is stored under ItemLevel0_0
        // as level 2, and the next level is priced at 150.
        Assert.Equal(900, Menu.currentMoney);
        Assert.Equal(2, PlayerPrefs.GetInt("ItemLevel0_0"));
        Assert.Equal("150", row.costText.text);
        Assert.Equal(2, Lit(row.bar));
    }

    [Fact]
    public void UpgradeLimits_HideTheButtonsAtTheTopLevel()
    {
        PlayerPrefs.SetInt("HealthStat", 8);
        PlayerPrefs.SetInt("ItemLevel0_2", 8);
        Reload();
        OpenShop();
        // A saved HealthStat of 8 is the top level, so the health upgrade button, its cost and its
        // money icon are all hidden, while armour at level 0 keeps its button.
        Assert.False(Named("HealthUpgrade").activeSelf || Named("HealthCost").activeSelf || Named("HealthMoney").activeSelf);
        Assert.True(Named("ArmorUpgrade").activeSelf);
        Assert.False(Page.characteristics[2].buyButton.activeSelf);
        Assert.True(Page.characteristics[1].buyButton.activeSelf);
    }

    [Fact]
    public void HealthAndArmourUpgrades_RaiseTheBarricade()
    {
        Menu.RewardMoney(300);
        OpenShop();
        Shop.BuyHealthUpgrade();
        Shop.BuyArmorUpgrade();
        // The health and armour upgrades cost 100 each, leaving 100 of the 300. The next health
        // level is shown at 200.
        Assert.Equal(100, Menu.currentMoney);
        Assert.Equal("200", TextOf("HealthCost"));
        Assert.Equal(1, Lit(Named("ArmorStat").transform));
        Reload();
        // After a reload, one level of each upgrade is expected to raise the barricade from its
        // base of 100 to 110 in both health and armour.
        Assert.Equal(110f, Find<Barricade>().maxHP, 3);
        Assert.Equal(110f, Find<Barricade>().maxArmor, 3);
    }

    [Fact]
    public void Locations_BuyWhatTheMoneyCovers_AndSelect()
    {
        Menu.RewardMoney(1500);
        // Location 2 costs 2000, more than the 1500 held, so it stays unbought. Location 1 costs
        // 1000, leaving 500.
        Menu.OnBuyGallery(2);
        Assert.False(Menu.locations[2].isBought);
        Menu.OnBuyGallery(1);
        Assert.True(Menu.locations[1].isBought);
        Assert.Equal(500, Menu.currentMoney);
        Assert.False(Menu.locations[1].buyButton.gameObject.activeSelf);
        Assert.False(Menu.locations[2].buyButton.interactable);
        Assert.Equal("2000", Menu.locations[2].costText.text);
        Menu.SelectGallery(1);
        Assert.Equal(1, Menu.currentLevel);
        Reload();
        Assert.True(Menu.locations[1].isBought);
    }

    [Fact]
    public void ModesDifficultyAndGameStart_SaveAndEnterTheGame_WhereTheShopResumes()
    {
        Menu.RewardMoney(600);
        Menu.OnBuyMode(2);
        // Mode index 2 is saved under 3modeBought, so mode keys also count from one.
        Assert.Equal(1, PlayerPrefs.GetInt("3modeBought"));
        Menu.SelectMode(2);
        Menu.CloseShop();
        Assert.True(Menu.difPanel.activeSelf);
        Menu.startPanel.SetActive(false);
        Menu.BackShop();
        Assert.True(Menu.startPanel.activeSelf);
        Menu.SelectDif(2);
        Assert.True(Menu.loadingPanel.activeSelf);
        // The 600 given minus the mode's price leaves 100. Keys that were never saved would read
        // back as -1 here, so the check also proves each one was written.
        Assert.Equal(new[] { 2, 2, 0, 100 }, new[] { "dif", "mode", "isMenu", "money" }.Select(k => PlayerPrefs.GetInt(k, -1)));
        Host.Frame();
        Assert.True(Menu.isGame);
        Assert.False(Menu.menuCanvas.activeSelf);
        GameController.Instance.OnPauseClick();
        // Going back to the shop from a pause is expected to restore a time scale of 1 while
        // keeping the menu canvas hidden.
        Menu.BackShop();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Menu.menuCanvas.activeSelf);
    }

    [Fact]
    public void Money_RewardsCheatsAndResets()
    {
        Menu.RewardMoney(50);
        Menu.AddMoney(25);
        Menu.GetReward();
        Menu.GetRewardNM();
        // 50 + 25 leaves 200 for the two reward calls together, giving the 275 shown and saved.
        Assert.Equal("275", TextOf("Money"));
        Assert.Equal(275, PlayerPrefs.GetInt("money"));
        Menu.OnCheatMoney();
        // The money cheat is expected to add exactly 100000.
        Assert.Equal(100275, Menu.currentMoney);
        Menu.CheatWin();
        Menu.OnCheatReset();
        Host.Frame();
        Assert.Equal(0, Menu.currentMoney);
        // The GetInt default of 1 makes this check pass whether the reset removed LastLevel or
        // wrote 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LastLevel", 1));
        Menu.RewardMoney(5);
        Menu.ClearPrefs();
        Host.Frame();
        Assert.Equal(0, Menu.currentMoney);
    }

    [Fact]
    public void Barricade_IsRepairedInTheGame_UpToItsMaximum_AndItsFallLosesTheRound()
    {
        PlayerPrefs.SetInt("HealthStat", 1);
        Menu.RewardMoney(100);
        StartGame();
        Barricade barricade = Find<Barricade>();
        barricade.GetDamage(10);
        Host.Frame(0.1f);
        Menu.Repair();
        // HealthStat 1 gives a maximum of 110. The 10 damage is repaired back to that maximum, and
        // the repair uses up all of the 100 given.
        Assert.Equal(110f, barricade.HP, 3);
        Assert.Equal(0, Menu.currentMoney);
        barricade.GetDamage(1000);
        Host.Frame(0.1f);
        // A fall of the barricade is expected to score one point for team 1 and refill the
        // barricade to its maximum for the next round.
        Assert.Equal(new[] { 0f, 1f }, GameController.Instance.teamScores);
        Assert.Equal(barricade.maxHP, barricade.HP);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("LastLevel", 1));
        Assert.True(Shop.gameObject.activeSelf);
    }

    [Fact]
    public void Armour_BlocksUntilItIsGone_AndTheFlashEndsAtZero()
    {
        Barricade barricade = Find<Barricade>();
        barricade.GetDamage(10);
        barricade.GetDamage(10);
        Host.Frame(0.1f);
        // From the maximum of 100, the two hits of 10 are expected to cost only 6 HP in all while
        // armour lasts.
        Assert.Equal(94f, barricade.HP);
        Assert.Equal(1f, barricade.redEffect.color.a);
        Frames(0.1f, 12);
        // The red flash starts at full alpha and is expected to reach 0 within 1.2 seconds of
        // frames, ending exactly at 0 rather than below it.
        Assert.Equal(0f, barricade.redEffect.color.a);
        barricade.GetDamage(200);
        Host.Frame(0.1f);
        // The 200 hit is expected to cost 50 HP, from 94 to 44. After it, armour is gone, so the
        // next hit of 10 costs the full 10.
        Assert.Equal(44f, barricade.HP);
        barricade.GetDamage(10);
        Host.Frame(0.1f);
        Assert.Equal(34f, barricade.HP);
    }

    [Fact]
    public void Rounds_DummiesScore_PauseResumes_AndAWinUnlocksTheNextMission()
    {
        StartGame();
        GameController game = GameController.Instance;
        Object.Destroy(Named("DummyCenter"));
        Object.Destroy(Named("Dummy"));
        // Destroying the two dummies is expected to give team 0 three points.
        Assert.Equal(new[] { 3f, 0f }, game.teamScores);
        game.OnPauseClick();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Menu.menuCanvas.activeSelf);
        game.OnResumeClick();
        Assert.Equal(1f, Time.timeScale);
        game.GameOverNow();
        Host.Frame();
        // Winning the round from mission 1 is expected to unlock mission 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LastLevel"));
        Assert.False(Menu.isGame);
        Assert.True(Shop.gameObject.activeSelf);
    }

    [Fact]
    public void SpawnZombie_RegistersTheNewUnit()
    {
        Find<SpawnZombie>().Spawn();
        // Assert.Single both checks that exactly one unit was registered and returns it.
        BaseScript unit = Assert.Single(BattleSearch.Instance.units);
        Assert.True(unit.gameObject.activeInHierarchy);
        Assert.Equal("Zombie(Clone)", unit.name);
    }

    [Fact]
    public void Recoil_ShakesThenFadesOutOverItsTime()
    {
        vp_FPCamera camera = Find<vp_FPCamera>();
        Find<RecoilScript>().Reshake();
        Host.Frame(0.1f);
        Assert.False(camera.MuteShakes);
        Assert.Equal(new[] { 10f, 4f }, new[] { camera.ShakeSpeed, camera.ShakeAmplitude.x });
        Host.Frame(0.1f);
        // The shake speed falls from 10 by 2 per 0.1-second frame, so the six further frames are
        // enough to reach 0, at which point shakes are muted.
        Assert.Equal(8f, camera.ShakeSpeed, 3);
        Frames(0.1f, 6);
        Assert.Equal(0f, camera.ShakeSpeed);
        Assert.True(camera.MuteShakes);
    }

    [Fact]
    public void Music_MenuInTheMenu_GameMusicInTheGame_MutedWhilePaused()
    {
        MusicController music = Find<MusicController>();
        Assert.Equal(new[] { true, false }, new[] { music.game.mute, music.menu.mute });
        StartGame();
        music = Find<MusicController>();
        Assert.Equal(new[] { false, true }, new[] { music.game.mute, music.menu.mute });
        GameController.Instance.OnPauseClick();
        Host.Frame();
        // While paused, the music is expected to swap back to the menu track, and resuming swaps
        // it again; each swap is checked only after a frame.
        Assert.Equal(new[] { true, false }, new[] { music.game.mute, music.menu.mute });
        GameController.Instance.OnResumeClick();
        Host.Frame();
        Assert.Equal(new[] { false, true }, new[] { music.game.mute, music.menu.mute });
    }

    [Fact]
    public void Quality_SetsFrameRateMsaaAndTheLongSideByMemory_InBothOrientations()
    {
        QualitySettings.antiAliasing = 4;
        // Each memory size picks a long side of 1280, 960 or 640. The frame rate is expected at
        // 60, and anti-aliasing is turned off from the 4 set above.
        foreach (var (memory, width, height) in new[] { (4096, 1280, 590), (2000, 960, 443), (1000, 640, 295) })
        {
            SystemInfo.systemMemorySize = memory;
            Reload();
            Assert.Equal(new[] { width, height, 60, 0 }, new[] { Screen.width, Screen.height, Application.targetFrameRate, QualitySettings.antiAliasing });
        }
        Screen.currentResolution = new Resolution { width = 1080, height = 2340 };
        Reload();
        Find<QualityAuto>().isLandscape = false;
        QualityAuto.SetQualityAuto();
        // The 1080 × 2340 screen in portrait keeps the 640 long side from the last memory tier on
        // the height. The width is 640 × 1080 / 2340 ≈ 295.4, expected as 295; likewise 1280 gives
        // 590.8, expected as 590, so the fraction is dropped rather than rounded.
        Assert.Equal(new[] { 295, 640 }, new[] { Screen.width, Screen.height });
    }

    [Fact]
    public void ShowHide_ShowsTheMenuButtonsWhileAnyPanelIsOpen()
    {
        GameObject close = Named("CloseButton");
        Assert.False(close.activeSelf);
        OpenShop();
        Assert.True(close.activeSelf && Named("MuteButton").activeSelf);
        NoMoneyWindow.Instance.OpenWindow(null);
        Shop.gameObject.SetActive(false);
        // With the shop closed but the no-money window open, the close button is expected to stay
        // visible; it hides only when no panel remains open.
        Assert.True(close.activeSelf);
        NoMoneyWindow.Instance.Retry();
        Assert.False(close.activeSelf);
    }

    [Fact]
    public void Missions_UnlockUpToTheLastLevel()
    {
        PlayerPrefs.SetInt("LastLevel", 3);
        Named("Missions").SetActive(true);
        GameObject[] levels = Find<MissionController>().levelList;
        // A LastLevel of 3 is expected to enable exactly three level buttons. The third (index 2)
        // shows its text and hides its image, while the fourth keeps its text hidden.
        Assert.Equal(3, levels.Count(l => l.GetComponent<Button>().interactable));
        Assert.True(levels[2].transform.Find("Text").gameObject.activeSelf);
        Assert.False(levels[2].transform.Find("Image").gameObject.activeSelf);
        Assert.False(levels[3].transform.Find("Text").gameObject.activeSelf);
    }

    [Fact]
    public void SceneSwaper_LoadsTheNextScene_AndWrapsAfterTheLast()
    {
        // A second scene is added only for this test, and the finally block removes it so later
        // tests reload with a single scene.
        Host.scenes.Add(("second", MenuScene.Build));
        try
        {
            Find<SceneSwaper>().NextScene();
            Host.Frame();
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Find<SceneSwaper>().NextScene();
            Host.Frame();
            // From the last scene, NextScene is expected to wrap back to build index 0.
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }
        finally
        {
            Host.scenes.RemoveAt(1);
        }
    }

    [Fact]
    public void Crypt_RoundTrips_AndGivesNullForAnEmptyKey()
    {
        Assert.Equal("zombie", Crypt.TripleDESDecrypt(Crypt.TripleDESEncrypt("zombie", "key"), "key"));
        Assert.Equal("zombie", Crypt.AESDecrypt(Crypt.AESEncrypt("zombie", "key"), "key"));
        // The AES check compares against the plain text to show that encryption actually changed
        // it, not only that the round trip matches.
        Assert.NotEqual("zombie", Crypt.AESEncrypt("zombie", "key"));
        Assert.Null(Crypt.TripleDESEncrypt("zombie", ""));
        Assert.Null(Crypt.AESEncrypt("zombie", ""));
    }

    [Fact]
    public void RotationBlock_KeepsTheBarsUnrotated()
    {
        Transform bars = Find<RotationBlock>().transform;
        // (0, 0, 1, 0) is a half turn about the z axis; one frame later the bars are expected back
        // at the identity rotation.
        bars.rotation = new Quaternion(0, 0, 1, 0);
        Host.Frame();
        Assert.Equal(Quaternion.identity, bars.rotation);
    }
}
