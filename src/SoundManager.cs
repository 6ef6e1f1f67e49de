using UnityEngine;

/// <summary>
/// Plays one random clip per left click, stops it on release, and the arrow keys change the volume.
/// </summary>
public class SoundManager : MonoBehaviour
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
        // Clicks closer together than delayBetweenSounds are ignored, e.g. two clicks 0.3 s apart
        // with the 0.5 s default.
        if (Input.GetMouseButtonDown(0) && !isPlaying && Time.time - lastPlayTime >= delayBetweenSounds)
        {
            // Включаем воспроизведение звуков при нажатии левой кнопки мыши
            isPlaying = true;
            PlayRandomSound();
            lastPlayTime = Time.time;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Останавливаем воспроизведение звуков, когда левая кнопка мыши отпущена
            isPlaying = false;
            // Release always cuts the clip short, even if it has not finished.
            audioSource.Stop();
        }

        // Регулировка громкости с помощью стрелок Up и Down
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Steps of 0.1, clamped to 0..1 inside SetVolume.
            SetVolume(volume + 0.1f);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            SetVolume(volume - 0.1f);
        }
    }
}
