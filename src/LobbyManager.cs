/*
 * Runs the lobby UI. Start may show the sister-app promotion, sets the control-side toggles and
 * may unload the splash scene. Each OnEnable copies saved settings and statistics into the widgets
 * and shows ads. UI callbacks write changes back through EasySaveManager, ES2 and PlayerPrefs.
 * Bottom and right menus share activatedScreen, so opening one closes the other.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LobbyManager : MonoBehaviour
{
    public GameObject[] bottomMenusScreen, rightMenusScreen, accList;
    public GameObject lastSessionScreen;
    public GameObject activatedScreen, activatedAccList;
    public GameObject teloletPromotion;
    public GameObject warning1Screen;
    public TextMeshProUGUI locationLabel;

    public Toggle[] highGraphicToggle, steerToggle, languageToggle, positionToggle;
    public Toggle muteSound, spionToggle, notifToggle;
    public InputField playerName;
    public Text playerName2;
    public TextMeshProUGUI statisticIncome, statisticPassenger, statisticDistance, statisticPlaytime;

    public static int stroboPrice = 1000000, upgradeSHD = 250000, sddPrice = 1000000, liveryPrice = 100000, velgPrice = 50000, bumperPrice = 50000, klaksonPrice = 20000;

    void Start()
    {
        // The promotion needs the app to be absent, no HidePromotion key and no START key; START
        // is saved at once, so the promotion appears at most once per save data.
        if (!CheckAppInstalled.IsAppInstalled("com.Daltario.Telolet") && !ES2.Exists("HidePromotion") && !ES2.Exists("START"))
        {
            ES2.Save(true, "START");
            teloletPromotion.SetActive(true);
        }

        // Both toggles mirror one saved flag: index 0 is on when control is reversed.
        positionToggle[0].isOn = EasySaveManager.ReverseControl;
        positionToggle[1].isOn = !EasySaveManager.ReverseControl;

        if (LoadingManager.Instance != null && LoadingManager.Instance.gameObject.activeSelf)
        {
            SceneManager.UnloadSceneAsync("Splash");
        }
    }

    private void OnEnable()
    {
        playerName.text = EasySaveManager.PlayerName;
        playerName2.text = EasySaveManager.PlayerName;
        // Saved quality, language and steering values index the toggle arrays directly, so each
        // must lie within its array.
        highGraphicToggle[EasySaveManager.Quality].isOn = true;
        languageToggle[LocalizationManager.Localization].isOn = true;
        muteSound.isOn = EasySaveManager.Mute;
        spionToggle.isOn = EasySaveManager.Spion;
        notifToggle.isOn = EasySaveManager.Notification;
        AudioController.MuteSound(EasySaveManager.Mute);

        statisticDistance.text = EasySaveManager.Distance.ToString("N0");
        statisticIncome.text = EasySaveManager.Income.ToString("N0");
        statisticPassenger.text = EasySaveManager.Passenger.ToString("N0");
        // Play time uses plain ToString, without the N0 digit grouping of the other statistics.
        statisticPlaytime.text = EasySaveManager.PlayTime.ToString();

        steerToggle[EasySaveManager.SteerInput].isOn = true;
        // Re-applying the saved steering pushes it into RCC_Settings, and the button sound plays
        // as a side effect.
        SelectSteerMethod(EasySaveManager.SteerInput);

        VeltaRo.AdMobController.ShowAds();
    }

    /// <summary>
    /// True saves HidePromotion and false deletes it; Start checks only whether the key exists.
    /// </summary>
    public void HideTeloletPromotion(bool b)
    {
        if (b)
        {
            ES2.Save(true, "HidePromotion");
        }
        else
        {
            ES2.Delete("HidePromotion");
        }
    }
    public void GoToTelolet()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Daltario.Telolet&hl=en");
    }
    /// <summary>
    /// Index 1 selects the steering wheel and 2 the accelerometer; any other value, such as 0,
    /// leaves both RCC flags false.
    /// </summary>
    public void SelectSteerMethod(int index)
    {
        RCC_Settings.Instance.useSteeringWheelForSteering = index == 1;
        RCC_Settings.Instance.useAccelerometerForSteering = index == 2;

        AudioController.Play("Button_OK");

        EasySaveManager.SteerInput = index;
    }
    public void SetHighQuality(int i)
    {
        AudioController.Play("Button_OK");
        EasySaveManager.Quality = i;
    }
    /// <summary>
    /// The saved last map becomes the start city, so the map loader opens it before the resume
    /// screen appears.
    /// </summary>
    public void CheckLastSession()
    {
        if (ES2.Exists("lastposition"))
        {
            SelectCity(EasySaveManager.LastMap);
            lastSessionScreen.SetActive(true);
        }
    }

    /// <summary>
    /// MapManager resumes only when lastposition exists, so deleting these keys turns the resume
    /// off.
    /// </summary>
    public void DeleteLastSession()
    {
        ES2.Delete("lastposition");
        ES2.Delete("lastrotation");
        ES2.Delete("lastdistance");
        ES2.Delete("lastpassenger");
    }
    public void ContinueLastSession()
    {
    }

    public void ToggleBottomMenu(int id)
    {
        if (activatedScreen != null)
        {
            activatedScreen.SetActive(false);
        }

        activatedScreen = bottomMenusScreen[id];
        activatedScreen.SetActive(true);
    }

    public void ToggleRightMenu(int id)
    {
        if (activatedScreen != null)
        {
            activatedScreen.SetActive(false);
        }

        activatedScreen = rightMenusScreen[id];
        activatedScreen.SetActive(true);
    }

    /// <summary>
    /// Accessory lists track their own open list, so switching one leaves the open menu screen
    /// alone.
    /// </summary>
    public void ToggleAccList(int id)
    {
        if (activatedAccList != null)
        {
            activatedAccList.SetActive(false);
        }

        activatedAccList = accList[id];
        activatedAccList.SetActive(true);
    }

    public void DeactivateMenu()
    {
        if(activatedScreen != null && activatedScreen.activeSelf)
        {
            activatedScreen.SetActive(false);
        }
    }

    /// <summary>
    /// MapManager reads StartCity in OnEnable and falls back to Jakarta if none is saved.
    /// </summary>
    public void SelectCity(string c)
    {
        locationLabel.text = c;
        Debug.Log(c);
        PlayerPrefs.SetString("StartCity", c);
    }

    public void SetMute(bool b)
    {
        AudioController.MuteSound(b);
        EasySaveManager.Mute = b;

        AudioController.Play("Button_OK");
    }
    public void ShowAchievement()
    {
        VeltaRo.GooglePlayGameServices._Instance.ShowAchievements();
    }
    public void ShowLeaderboard()
    {
        VeltaRo.GooglePlayGameServices._Instance.ShowLeaderboard();
    }
    public void SetSpion(bool b)
    {
        EasySaveManager.Spion = b;
    }
    public void SetNotification(bool b)
    {
        EasySaveManager.Notification = b;
    }

    public void SavePlayerName(string n)
    {
        EasySaveManager.PlayerName = n;
        playerName2.text = n;
    }

    public void ToggleLeftRight(bool b)
    {
        EasySaveManager.ReverseControl = b;
    }

    public void CheckHoki()
    {
        if (DaltarioCheck.CheckHoki())
        {
            warning1Screen.SetActive(true);
        }
    }
}
