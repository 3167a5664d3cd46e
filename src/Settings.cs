/*
 * Maps a three-step quality slider to a Unity quality level plus a post-processing switch and
 * shows each step's name and description; fullscreen is turned off at start.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class Settings : MonoBehaviour
{
    [Header("Quality Slider")]
    public Slider QualitySlider = null;
    public TextMeshProUGUI QualityName;
    public TextMeshProUGUI QualityDescription;
    public string[] QualityNames;
    public string[] QualityDescriptions;
    public PostProcessingBehaviour PostProcessing;

    public void Start()
    {
        Screen.fullScreen = false;
    }

    public void QualityChange()
    {
        float SliderValue = QualitySlider.value;
        // The slider value indexes both text arrays, so each needs an entry for every slider step.
        QualityName.text = QualityNames[(int)SliderValue];
        QualityDescription.text = QualityDescriptions[(int)SliderValue];

        if (SliderValue == 0)
        {
            QualitySettings.SetQualityLevel(0);
            PostProcessing.enabled = false;
        }
        else if (SliderValue == 1)
        {
            QualitySettings.SetQualityLevel(1);
            PostProcessing.enabled = false;
        }
        else if (SliderValue == 2)
        {
            // Steps 1 and 2 share quality level 1 and differ only in post processing; a value
            // matching no branch changes only the text.
            QualitySettings.SetQualityLevel(1);
            PostProcessing.enabled = true;
        }
    }
}
