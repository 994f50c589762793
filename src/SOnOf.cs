/*
 * Toggles the stored sound flag and relabels its button; a true flag makes SoundSetting mute every
 * source, so the label reads "sound on" while the flag is false and "sound off" while it is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class SOnOf : MonoBehaviour
{
    Text textSound;
    // Start is called before the first frame update
    void Start()
    {
        textSound = GetComponentInChildren<Text>();
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (Settings.SoundOnOf() == false)
        {
            textSound.text = "sound on";
        }
        else {
            textSound.text = "sound off";
        }
    }
    public void OnOf()
    {
        if(Settings.SoundOnOf()==false)
        {
            Settings.SoundOnOf(1);
        }
        else
        {
            Settings.SoundOnOf(0);
        }
        UpdateLabel();
        SoundSetting.SetSound(Settings.SoundOnOf());
    }
}
