/*
 * The bus customisation shop: saved choices on enable, previews, purchases, musical horn slots,
 * the deck, undoing previews, and the unlock counters and lists.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests LobbyBusManager, the lobby shop, through the scene it runs in after Scenes.Start. Items
/// are saved under keys such as "livery-2", and EasySaveManager holds the current choice for each
/// category. Clicking a button previews its item and saves the choice only when the item is owned.
/// Otherwise a buy object is shown, and the matching Buy method spends money, saves the key and
/// unlocks the button. The bumper and strobe lists begin with a "none" button, so button n stands
/// for item n-1. Horn buttons play clips numbered from 1, so button n plays clip n+1.
/// </summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Looked up again on each access, so assertions see the live shop object.
    /// </summary>
    static LobbyBusManager Shop { get { return Find<LobbyBusManager>(); } }

    [Fact]
    public void ShopAppliesSavedChoicesAndSpawnsButtons()
    {
        ES2.Save(2, "buslivery");
        ES2.Save(true, "livery-2");
        ES2.Save(0, "fBumper");
        ES2.Save(true, "fBumper-0");
        EasySaveManager.USED_STROBO = 1;
        EasySaveManager.IsSDD = true;
        ES2.Save(true, "sddunlocked");
        Scenes.Start();
        LobbyBusManager shop = Shop;
        // Saved livery 2 and front bumper 0 are applied as soon as the shop is enabled.
        Assert.Same(shop.livery[2], shop.liveryMat.mainTexture);
        Assert.Same(shop.bumperFront[0], shop.frontBumper.mesh);
        Assert.True(shop.frontBumper.gameObject.activeSelf);
        Assert.False(shop.rearBumper.gameObject.activeSelf);
        // USED_STROBO 1 turns on strobe variation 1 only, and the saved deck choice hides bodySHD.
        Assert.True(shop.stroboObject.activeSelf && shop.stroboController.variations[1].activeSelf);
        Assert.False(shop.stroboController.variations[0].activeSelf || shop.bodySHD.activeSelf);
        Assert.Equal(Scenes.items, shop.liveryBtns.Count);
        // One button more than the item count, because of the leading "none" button.
        Assert.Equal(Scenes.items + 1, shop.fBumpBtns.Count);
        Assert.Equal(Scenes.items + 1, shop.stroboBtns.Count);
        // Livery 0 needs no save to be unlocked, livery 2 is unlocked by its saved key, and livery
        // 1 stays locked.
        Assert.False(shop.liveryBtns[0].lockGO.activeSelf || shop.liveryBtns[2].lockGO.activeSelf);
        Assert.True(shop.liveryBtns[1].lockGO.activeSelf);
        // Each button owns its own lock object.
        Assert.NotSame(shop.liveryBtns[1].lockGO, shop.liveryBtns[2].lockGO);
        Assert.Same(shop.liveryBtns[2].outlineElement.transform, shop.liveryOutline.parent);
        // Strobe 1 is outlined on button 2, one index higher because of the "none" slot.
        Assert.Same(shop.stroboBtns[2].outlineElement.transform, shop.stroboOutline.parent);
        shop.gameObject.SetActive(false);
        shop.gameObject.SetActive(true);
        // Disabling and enabling again keeps the same button count, so buttons are not spawned
        // twice.
        Assert.Equal(Scenes.items, shop.liveryBtns.Count);
    }

    [Fact]
    public void ClickPreviewsAndSavesWhatIsOwned()
    {
        ES2.Save(true, "velg-2");
        ES2.Save(true, "telolet-3");
        Scenes.Start();
        Run("LobbyBusManager.velgBtns[2].btn.onClick.Invoke");
        // Owned wheel 2 is saved and its buy object stays hidden.
        Assert.Equal(2, EasySaveManager.Velg);
        Assert.False(Shop.velgBuyGo.activeSelf);
        Run("LobbyBusManager.klaksonBtns[1].btn.onClick.Invoke");
        // Button 1 plays clip "Klakson-2" only, and the buy object shows because horn 1 has no
        // saved key.
        Assert.Equal(new[] { "Klakson-2" }, AudioController.playing.FindAll(n => n.StartsWith("Klakson")));
        Assert.True(Shop.klaksonBuyGO.activeSelf);
        Run("LobbyBusManager.teloletBtns[3].btn.onClick.Invoke");
        Assert.Contains("Telolet-4", AudioController.playing);
        // Previewing a musical horn stops the horn clip that was playing.
        Assert.DoesNotContain("Klakson-2", AudioController.playing);
        Assert.True(Shop.teloletSetGO.activeSelf);
        Assert.False(Shop.teloletBuyGO.activeSelf);
    }

    [Fact]
    public void LockedItemIsPreviewedButNotSaved()
    {
        Scenes.Start();
        Run("LobbyBusManager.liveryBtns[1].btn.onClick.Invoke");
        Assert.Same(Shop.livery[1], Shop.liveryMat.mainTexture);
        // The preview changes the material, but the saved livery stays 0.
        Assert.Equal(0, EasySaveManager.Livery);
        Assert.True(Shop.liveryBuyGO.activeSelf);
        Run("LobbyBusManager.teloletBtns[2].btn.onClick.Invoke");
        // Musical horn 2 is locked, so buy is offered and the set control is hidden.
        Assert.True(Shop.teloletBuyGO.activeSelf);
        Assert.False(Shop.teloletSetGO.activeSelf);
    }

    [Theory]
    [InlineData("liveryBtns", 3, "BuyLivery", "livery-3", 100000)]
    [InlineData("velgBtns", 1, "BuyVelg", "velg-1", 50000)]
    [InlineData("klaksonBtns", 2, "BuyKlakson", "klakson-2", 20000)]
    [InlineData("teloletBtns", 2, "BuyTelolet", "telolet-2", 20000)]
    [InlineData("fBumpBtns", 2, "BuyFBumper", "fBumper-1", 50000)]
    [InlineData("rBumpBtns", 1, "BuyRBumper", "rBumper-0", 50000)]
    [InlineData("stroboBtns", 4, "BuyStrobo", "strobo-3", 1000000)]
    public void BuyingSpendsMoneyAndUnlocks(string list, int button, string buy, string key, int price)
    {
        ES2.Save(1500000, "money");
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", "player@example.com");
        Scenes.Start();
        // Click first so the Buy method knows which item is being bought.
        Run("LobbyBusManager." + list + "[" + button + "].btn.onClick.Invoke");
        Run("LobbyBusManager." + buy);
        // For example, a livery costs 100000, so 1500000 leaves 1400000.
        Assert.Equal(1500000 - price, ES2.Load<int>("money"));
        Assert.True(ES2.Load<bool>(key));
        Assert.False((bool)Run("LobbyBusManager." + list + "[" + button + "].lockGO.activeSelf"));
        if (buy == "BuyLivery")
        {
            // Buying a livery also equips it and adds one step to the first achievement. The step
            // is recorded because the account lets sign-in succeed.
            Assert.Equal(3, EasySaveManager.Livery);
            Assert.Equal(1, PlayGamesPlatform.Instance.steps["YOUR_ACHIEVEMENT_ID_1"]);
        }
    }

    [Fact]
    public void NotEnoughMoneyChangesNothing()
    {
        ES2.Save(10, "money");
        Scenes.Start();
        Run("LobbyBusManager.liveryBtns[1].btn.onClick.Invoke");
        Run("LobbyBusManager.BuyLivery");
        Run("LobbyBusManager.BuySDD");
        Assert.Equal(10, ES2.Load<int>("money"));
        // With 10 money, neither the livery nor the deck is bought, and nothing is saved.
        Assert.False(ES2.Exists("livery-1") || EasySaveManager.SDD_Unlocked);
        Assert.True(Shop.liveryBtns[1].lockGO.activeSelf && Shop.sddLockedGO.activeSelf && Shop.sddBuyGO.activeSelf);
        Assert.Equal(0, EasySaveManager.Livery);
    }

    [Fact]
    public void NoneButtonsRemoveBumperAndStrobe()
    {
        ES2.Save(0, "fBumper");
        ES2.Save(true, "fBumper-0");
        EasySaveManager.USED_STROBO = 0;
        ES2.Save(true, "strobo-0");
        Scenes.Start();
        Run("LobbyBusManager.fBumpBtns[0].btn.onClick.Invoke");
        Run("LobbyBusManager.stroboBtns[0].btn.onClick.Invoke");
        // The "none" buttons save -1 and hide the part.
        Assert.Equal(-1, EasySaveManager.FRONT_BUMPER);
        Assert.Equal(-1, EasySaveManager.USED_STROBO);
        Assert.False(Shop.frontBumper.gameObject.activeSelf || Shop.stroboObject.activeSelf);
    }

    [Fact]
    public void MusicalHornGoesIntoSlot()
    {
        ES2.Save(true, "telolet-3");
        Scenes.Start();
        Run("LobbyBusManager.teloletBtns[3].btn.onClick.Invoke");
        Run("LobbyBusManager.SetTelolet 2");
        // SetTelolet 2 puts the previewed horn 3 into slot B and hides the set control.
        Assert.Equal(3, EasySaveManager.TeloletB);
        Assert.False(Shop.teloletSetGO.activeSelf);
        Run("LobbyBusManager.teloletBtns[1].btn.onClick.Invoke");
        Run("LobbyBusManager.SetTelolet 1");
        // Horn 1 needs no saved key, so it can go into slot A.
        Assert.Equal(1, EasySaveManager.TeloletA);
        Assert.Same(Shop.teloletBuyGO.transform.parent, Shop.teloletIndex1.transform.parent);
    }

    [Fact]
    public void DeckIsChosenBoughtAndUpgraded()
    {
        ES2.Save(1250000, "money");
        Scenes.Start();
        LobbyBusManager shop = Shop;
        Run("LobbyBusManager.SetSDD true");
        // Previewing the deck while it is locked shows its buy object and info and hides bodySHD.
        Assert.True(shop.sddBuyGO.activeSelf && shop.sddInfo.activeSelf);
        Assert.False(shop.bodySHD.activeSelf);
        Run("LobbyBusManager.ResetSDD");
        Assert.False(EasySaveManager.IsSDD || shop.sddBuyGO.activeSelf);
        Assert.True(shop.bodySHD.activeSelf);
        Run("LobbyBusManager.BuySDD");
        Assert.True(EasySaveManager.SDD_Unlocked);
        Assert.False(shop.sddLockedGO.activeSelf || shop.sddBuyGO.activeSelf);
        Run("LobbyBusManager.CheckSDDLocked");
        Run("LobbyBusManager.ChooseSDD");
        Assert.False(shop.sddLockedGO.activeSelf || shop.sddBuyGO.activeSelf);
        Run("LobbyBusManager.UpgradeSHD");
        Assert.True(EasySaveManager.SHD_Upgraded && shop.shdBInfo.activeSelf);
        Assert.False(shop.buttonSHDUpgrade.activeSelf);
        // 1250000 becomes 0, so buying the deck and the upgrade together cost exactly that amount.
        Assert.Equal(0, ES2.Load<int>("money"));
    }

    [Fact]
    public void ResetUndoesPreviews()
    {
        Scenes.Start();
        Run("LobbyBusManager.liveryBtns[1].btn.onClick.Invoke");
        Run("LobbyBusManager.stroboBtns[2].btn.onClick.Invoke");
        Run("LobbyBusManager.rBumpBtns[2].btn.onClick.Invoke");
        Assert.True(Shop.stroboObject.activeSelf && Shop.rearBumper.gameObject.activeSelf);
        Run("LobbyBusManager.ResetLivery");
        Run("LobbyBusManager.ResetAccesories");
        Assert.Same(Shop.livery[0], Shop.liveryMat.mainTexture);
        // ResetLivery puts livery 0 back on both liveryMat and kacaMat.
        Assert.Same(Shop.livery[0], Shop.kacaMat.mainTexture);
        Assert.False(Shop.stroboObject.activeSelf || Shop.stroboBuyGO.activeSelf);
        // ResetAccesories hides the previewed strobe and rear bumper and their buy objects.
        Assert.False(Shop.rearBumper.gameObject.activeSelf || Shop.rBumperBuyGO.activeSelf);
    }

    [Fact]
    public void CountersCountFreeAndBoughtItems()
    {
        ES2.Save(true, "livery-1");
        ES2.Save(true, "livery-3");
        ES2.Save(true, "telolet-3");
        Scenes.Start();
        Run("LobbyBusManager.UpdateUnlockedBusLabel");
        Run("LobbyBusManager.UpdateUnlockedTeloletLabel");
        // Saved liveries 1 and 3 plus the free livery 0 make 3 of 4. Saved horn 3 plus horns 0 and
        // 1, which need no saved key, make 3 of 4.
        Assert.Equal("3/4", Shop.unlockedBus.text);
        Assert.Equal("3/4", Shop.unlockedTelolet.text);
    }

    [Fact]
    public void UnlockListsFollowTheSave()
    {
        foreach (string key in new[] { "livery-2", "strobo-1", "klakson-3", "telolet-3", "velg-1", "fBumper-0", "rBumper-2" })
        {
            ES2.Save(true, key);
        }
        Scenes.Start();
        // Each list has 1 for each owned index. Liveries, horns, musical horns and wheels have
        // index 0 unlocked without a save, and musical horns also have index 1. Strobes and rear
        // bumpers have no free index.
        Assert.Equal(new[] { 1, 0, 1, 0 }, LobbyBusManager.Liveries);
        Assert.Equal(new[] { 0, 1, 0, 0 }, LobbyBusManager.Strobo);
        Assert.Equal(new[] { 1, 0, 0, 1 }, LobbyBusManager.Klakson);
        Assert.Equal(new[] { 1, 1, 0, 1 }, LobbyBusManager.Telolet);
        Assert.Equal(new[] { 1, 1, 0, 0 }, LobbyBusManager.Velgs);
        Assert.Equal(new[] { 1, 0, 0, 0 }, LobbyBusManager.FrontBumpers);
        Assert.Equal(new[] { 0, 0, 1, 0 }, LobbyBusManager.RearBumpers);
    }
}
