/*
 * Keeps the first instance alive across scene loads. SetSound sets mute on every active
 * AudioSource found at the time of the call, and sources created later keep their own setting.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour
{
    static SoundSetting _instance;
    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else
            Destroy(gameObject);
        SetSound(Settings.SoundOnOf());
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        
    }

    public static void SetSound(bool onof)
    {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in sources)
        {
            source.mute = onof;
        }
    }
}
