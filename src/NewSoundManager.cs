using UnityEngine;

/// <summary>
/// Plays random clips one after another with a random gap, and the arrow keys change the volume.
/// </summary>
public class NewSoundManager : MonoBehaviour
{
    public AudioClip[] soundClips; // Массив звуков
    public float volume = 1f; // Громкость воспроизведения
    public float delayBetweenSounds = 0.5f; // Задержка между воспроизведением звуков

    private AudioSource audioSource; // Компонент для воспроизведения звуков
    private bool isPlaying; // Флаг для проверки, воспроизводятся ли звуки
    private float lastPlayTime; // Время последнего воспроизведения звука

    private void Awake()
    {
        // Создаем и настраиваем компонент AudioSource
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.volume = volume;
    }

    private void PlayRandomSound()
    {
        if (soundClips.Length > 0)
        {
            // Выбираем случайный звук из массива
            int randomIndex = Random.Range(0, soundClips.Length);
            AudioClip randomSoundClip = soundClips[randomIndex];

            // Воспроизводим выбранный звук
            audioSource.clip = randomSoundClip;
            audioSource.Play();
        }
    }

    public void SetVolume(float newVolume)
    {
        volume = Mathf.Clamp01(newVolume);
        audioSource.volume = volume;
    }

    private void Update()
    {
        // isPlaying covers the frame after Play, before audioSource.isPlaying reflects the new
        // clip.
        if (!isPlaying && !audioSource.isPlaying && Time.time - lastPlayTime >= delayBetweenSounds)
        {
            isPlaying = true;
            PlayRandomSound();
            // Stores a future time, so the next clip waits delayBetweenSounds plus 0.5 to 2 s;
            // e.g. 0.5 + 1.2 = 1.7 s.
            lastPlayTime = Time.time + Random.Range(0.5f,2f);
        }
        else if (isPlaying && !audioSource.isPlaying)
        {
            // Clears the flag once the clip ends, so the timed check above can start the next one.
            isPlaying = false;
        }

        // Regulate volume with arrow keys
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // SetVolume clamps to 0..1, so repeated presses stop at the limits.
            SetVolume(volume + 0.1f);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            SetVolume(volume - 0.1f);
        }
    }
}
