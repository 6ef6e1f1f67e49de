using UnityEngine;

/// <summary>
/// Sets one music source to the stored music volume once, at Start only.
/// </summary>
public class Value : MonoBehaviour
{
    public AudioSource audio;
    void Start()
    {
        audio.volume = StaticHolder.music;
    }

}
