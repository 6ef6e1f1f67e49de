using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the music AudioSource volume and both settings sliders in step with the values shared
/// through StaticHolder.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public Slider sliderVolumeMusic;
    public Slider sliderVolumeSound;

    public AudioSource audio;
    void Start()
    {
        audio.volume = StaticHolder.music;

        sliderVolumeSound.value = StaticHolder.sound;
        sliderVolumeMusic.value = StaticHolder.music;
    }

    /// <summary>
    /// Reads both sliders on every call, so one handler can serve the music slider and the sound
    /// slider.
    /// </summary>
    public void SliderMusic()
    {
        audio.volume = sliderVolumeMusic.value;

        StaticHolder.music = sliderVolumeMusic.value;
        StaticHolder.sound = sliderVolumeSound.value;


    }
}
