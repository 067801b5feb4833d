/*
 * The loading screen and the lobby: promotion, settings, name, statistics, menus, city, last
 * session, cheat-tool warning and language.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void LoadingShowsProgressAndHomeDeletesStart()
    {
        // Unlike the next test, START is saved beforehand and the promoted package is listed as
        // installed; the start is expected to delete START and keep the promotion hidden.
        ES2.Save(true, "START");
        Environment.SetEnvironmentVariable("INSTALLED_APPS", "com.Daltario.Telolet");
        Scenes.Start();
        Assert.False(ES2.Exists("START"));
        Assert.False(Find<LobbyManager>().teloletPromotion.activeSelf);

        Run("Loading.SetActive true");
        // One frame is too few for a Host load, which needs four, so the bar is expected strictly
        // between empty and full.
        Host.Frame();
        LoadingManager loading = LoadingManager.Instance;
        Assert.InRange(loading.progressBar.fillAmount, 0.01f, 0.99f);
        // The label shows the fill as a percentage with two decimals, so a fill of 0.25 would read
        // 25.00; the invariant culture set by GameTest fixes the decimal point and separators.
        Assert.Equal((loading.progressBar.fillAmount * 100f).ToString("N2"), loading.progressValue.text);
        Host.Run(1);
        Assert.True(SceneManager.GetSceneByName("Essential").isLoaded);
    }

    [Fact]
    public void PromotionShowsOnceAndCanBeHidden()
    {
        // Reverse control saved before the start is expected to select the first position toggle.
        EasySaveManager.ReverseControl = true;
        Scenes.Start();
        LobbyManager lobby = Find<LobbyManager>();
        Assert.True(lobby.teloletPromotion.activeSelf);
        Assert.True(ES2.Exists("START"));
        Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
        Assert.True(lobby.positionToggle[0].isOn);
        Assert.False(lobby.positionToggle[1].isOn);

        // A true argument saves the HidePromotion key and a false one deletes it.
        Run("LobbyManager.HideTeloletPromotion true");
        Assert.True(ES2.Exists("HidePromotion"));
        Run("LobbyManager.HideTeloletPromotion false");
        Assert.False(ES2.Exists("HidePromotion"));
        Run("LobbyManager.GoToTelolet");
        // Opening the store is observed only through printed output, which GameTest captures.
        Assert.Contains("id=com.Daltario.Telolet", output.ToString());
    }

    [Fact]
    public void SettingsShowSavedValuesAndSaveChanges()
    {
        // Each setting is saved before the start so the lobby must read it back: quality 2, steer
        // input 2 and language 1 pick the toggles at those indices, and steer input 2 also turns
        // on accelerometer steering.
        EasySaveManager.Quality = 2;
        EasySaveManager.Mute = EasySaveManager.Spion = EasySaveManager.Notification = true;
        EasySaveManager.SteerInput = 2;
        EasySaveManager.PlayerName = "Budi";
        LocalizationManager.Localization = 1;
        Scenes.Start();
        LobbyManager lobby = Find<LobbyManager>();
        Assert.True(lobby.highGraphicToggle[2].isOn && lobby.languageToggle[1].isOn && lobby.steerToggle[2].isOn);
        Assert.True(lobby.muteSound.isOn && lobby.spionToggle.isOn && lobby.notifToggle.isOn && AudioController.muted);
        Assert.Equal("Budi", lobby.playerName.text);
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);

        // Method 1 selects wheel steering, drops the accelerometer and is saved as SteerInput 1.
        Run("LobbyManager.SelectSteerMethod 1");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
        Run("LobbyManager.SetHighQuality 0");
        Run("LobbyManager.SetMute false");
        Run("LobbyManager.SetSpion false");
        Run("LobbyManager.SetNotification false");
        Run("LobbyManager.ToggleLeftRight true");
        Assert.Equal(1, EasySaveManager.SteerInput);
        Assert.Equal(0, EasySaveManager.Quality);
        Assert.False(EasySaveManager.Mute || AudioController.muted || EasySaveManager.Spion || EasySaveManager.Notification);
        Assert.True(EasySaveManager.ReverseControl);
    }

    [Fact]
    public void PlayerNameIsSavedAndShown()
    {
        Scenes.Start();
        Run("LobbyManager.SavePlayerName Sari");
        Assert.Equal("Sari", EasySaveManager.PlayerName);
        Assert.Equal("Sari", Find<LobbyManager>().playerName2.text);
    }

    [Fact]
    public void StatisticsShowSavedTotals()
    {
        ES2.Save(12345.6f, "distance");
        ES2.Save(1500000, "income");
        ES2.Save(321, "passenger");
        ES2.Save(42, "playtime");
        Scenes.Start();
        LobbyManager lobby = Find<LobbyManager>();
        // 12345.6 is rounded to a whole number with thousands separators, giving 12,346; the
        // integer totals get the same format, so 321 and 42 show unchanged.
        Assert.Equal("12,346", lobby.statisticDistance.text);
        Assert.Equal("1,500,000", lobby.statisticIncome.text);
        Assert.Equal("321", lobby.statisticPassenger.text);
        Assert.Equal("42", lobby.statisticPlaytime.text);
    }

    [Fact]
    public void MenusKeepOneScreenOpen()
    {
        Scenes.Start();
        LobbyManager lobby = Find<LobbyManager>();
        // Opening a right menu is expected to close an open bottom menu, and opening one accessory
        // list to close another while the right menu stays open.
        Run("LobbyManager.ToggleBottomMenu 0");
        Assert.True(lobby.bottomMenusScreen[0].activeSelf);
        Run("LobbyManager.ToggleRightMenu 1");
        Assert.False(lobby.bottomMenusScreen[0].activeSelf);
        Assert.True(lobby.rightMenusScreen[1].activeSelf);
        Run("LobbyManager.ToggleAccList 2");
        Run("LobbyManager.ToggleAccList 0");
        Assert.False(lobby.accList[2].activeSelf);
        Assert.True(lobby.accList[0].activeSelf && lobby.rightMenusScreen[1].activeSelf);
        Run("LobbyManager.DeactivateMenu");
        Assert.False(lobby.rightMenusScreen[1].activeSelf);
    }

    [Fact]
    public void SelectedCityIsShownSavedAndOpened()
    {
        Scenes.Start();
        // Choosing a city updates the label and the StartCity preference, and Drive then opens
        // that city in place of Jakarta, which GameplayTests expect when none is chosen.
        Run("LobbyManager.SelectCity Bandung");
        Assert.Equal("Bandung", Find<LobbyManager>().locationLabel.text);
        Assert.Equal("Bandung", PlayerPrefs.GetString("StartCity"));
        Drive();
        Assert.True(SceneManager.GetSceneByName("Bandung").isLoaded);
    }

    [Fact]
    public void LastSessionResumesTheBus()
    {
        // A saved pose with a saved map makes CheckLastSession show its screen and name the map,
        // and Drive places the bus at that pose.
        ES2.Save(new Vector3(10, 0, 20), "lastposition");
        ES2.Save(Quaternion.Euler(0, 90, 0), "lastrotation");
        ES2.Save("Bandung", "lastmap");
        Scenes.Start();
        Run("LobbyManager.CheckLastSession");
        Assert.True(Find<LobbyManager>().lastSessionScreen.activeSelf);
        Assert.Equal("Bandung", Find<LobbyManager>().locationLabel.text);
        Drive();
        Assert.True(SceneManager.GetSceneByName("Bandung").isLoaded);
        AssertPose(new Vector3(10, 0, 20), Quaternion.Euler(0, 90, 0), BusElementAssistant.Vehicle.transform);
    }

    [Fact]
    public void DeletedLastSessionDoesNotResume()
    {
        ES2.Save(new Vector3(10, 0, 20), "lastposition");
        ES2.Save(Quaternion.Euler(0, 90, 0), "lastrotation");
        Scenes.Start();
        // Deleting the session removes both pose keys, so Drive leaves the bus at the origin with
        // no turn.
        Run("LobbyManager.DeleteLastSession");
        Assert.False(ES2.Exists("lastposition") || ES2.Exists("lastrotation"));
        Run("LobbyManager.CheckLastSession");
        Assert.False(Find<LobbyManager>().lastSessionScreen.activeSelf);
        Drive();
        AssertPose(Vector3.zero, Quaternion.identity, BusElementAssistant.Vehicle.transform);
    }

    [Fact]
    public void CheatToolShowsWarning()
    {
        Scenes.Start();
        Run("LobbyManager.CheckHoki");
        Assert.False(Find<LobbyManager>().warning1Screen.activeSelf);
        // INSTALLED_APPS holds package names separated by commas; with none the warning stays
        // hidden, and with these two it is expected to show.
        Environment.SetEnvironmentVariable("INSTALLED_APPS", "com.example.maps,com.forpda.lp");
        Run("LobbyManager.CheckHoki");
        Assert.True(Find<LobbyManager>().warning1Screen.activeSelf);
    }

    [Fact]
    public void LanguageIsSavedAndShown()
    {
        Scenes.Start();
        Assert.Equal("Drive", Run("LocalizedText.label.text"));
        Run("LocalizationManager.SetBahasa true");
        Assert.Equal("Mengemudi", Run("LocalizedText.label.text"));
        Assert.Equal(1, LocalizationManager.Localization);
        // SetEnglish with false leaves Bahasa in place, while ToggleLocalization switches back to
        // English.
        Run("LocalizationManager.SetEnglish false");
        Assert.Equal("Mengemudi", Run("LocalizedText.label.text"));
        Run("LocalizationManager.ToggleLocalization");
        Assert.Equal("Drive", Run("LocalizedText.label.text"));
        // SetLocalization 1 is expected to store 1 under the Localization preference.
        Run("LocalizationManager.SetLocalization 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Localization"));
    }
}
