/*
 * Shows the localizedText entry for the current language on whichever text component the object
 * has, refreshing it while enabled whenever the language changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    TextMeshProUGUI label;
    TextMeshPro labelB;
    Text labelC;

    public string[] localizedText;

    private void Awake()
    {
        label = GetComponent<TextMeshProUGUI>();
        labelB = GetComponent<TextMeshPro>();
        labelC = GetComponent<Text>();
    }

    private void OnEnable()
    {
        SetText(LocalizationManager.Localization);

        LocalizationManager.onLocalizationChanged += SetText;
    }

    private void OnDisable()
    {
        LocalizationManager.onLocalizationChanged -= SetText;
    }

    public void SetText(int index)
    {
        // Only the first component found is updated, in TextMeshProUGUI, TextMeshPro, Text order;
        // localizedText needs an entry per language index.
        if (label) label.text = localizedText[index];
        else if (labelB) labelB.text = localizedText[index];
        else if (labelC) labelC.text = localizedText[index];
    }
}
