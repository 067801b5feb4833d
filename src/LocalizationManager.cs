/*
 * Stores the chosen interface language in PlayerPrefs and tells listeners when it changes; index 0
 * is English, 1 is Indonesian, default 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class LocalizationManager : MonoBehaviour
{
    public delegate void ChangeLocalizationEventListener(int index);
    public static event ChangeLocalizationEventListener onLocalizationChanged;

    public static int Localization
    {
        get { return PlayerPrefs.GetInt("Localization", 0); }
        set { PlayerPrefs.SetInt("Localization", value); }
    }

    /// <summary>
    /// Suits toggle callbacks: only the toggle being switched on applies its language.
    /// </summary>
    public void SetEnglish(bool b)
    {
        if (b) SetLocalization(0);
    }

    public void SetBahasa(bool b)
    {
        if (b) SetLocalization(1);
    }

    public void SetLocalization(int index)
    {
        Localization = index;
        AudioController.Play("Button_OK");
        if (onLocalizationChanged != null) onLocalizationChanged(index);
    }

    public void ToggleLocalization()
    {
        int index = Localization;

        index++;
        // Wraps 1 back to 0, so toggling alternates the two languages.
        index %= 2;

        SetLocalization(index);
    }
}
