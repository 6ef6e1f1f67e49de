using UnityEngine;

/// <summary>
/// Forces every listed source to the sound volume read from StaticHolder at Start.
/// </summary>
public class Sound : MonoBehaviour
{
    public AudioSource[] audio;

    float sound;
    void Start()
    {
        sound = StaticHolder.sound;
        Debug.Log(sound);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so a volume set on any listed source by other code is overwritten at
        // once.
        for (int x = 0; x < audio.Length; x++)
        {
            audio[x].volume = sound;
        }
        
    }
}
