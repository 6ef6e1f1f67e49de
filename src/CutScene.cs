using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the intro video and loads scene index 2 when it ends or Escape is pressed.
/// </summary>
public class CutScene : MonoBehaviour
{
    public VideoPlayer video;

    void Start()
    {
        video = GetComponent<VideoPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            video.enabled = false;
            SceneManager.LoadScene(2);
        }

        // frame > 0 keeps this from firing before playback has begun, when isPlaying is still
        // false.
        if(video.frame > 0 && video.isPlaying == false)
        {
            video.enabled = false;
            SceneManager.LoadScene(2);
        }
    }
}
