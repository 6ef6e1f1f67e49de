using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the assigned Animation once, 3 seconds after Start.
/// </summary>
public class AnimationDelay : MonoBehaviour
{
    public Animation anim;

    private void Start()
    {
        StartCoroutine(PlayAnimationDelayed(3f));
    }

    private IEnumerator PlayAnimationDelayed(float delay)
    {
        yield return new WaitForSeconds(delay);
        anim.Play();
    }
}
