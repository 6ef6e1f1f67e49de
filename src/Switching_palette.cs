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

/// <summary>
/// Shows each prefab in turn at this position for its interval, then leaves nothing.
/// </summary>
public class PrefabSwitcher : MonoBehaviour
{
    public PrefabInterval[] prefabIntervals;
    private GameObject currentPrefab;
    private int currentIndex = 0;
    private Coroutine switchCoroutine;

    private void Start()
    {
        // An empty array spawns nothing and starts no coroutine.
        if (prefabIntervals.Length > 0)
        {
            currentPrefab = Instantiate(prefabIntervals[0].prefab, transform.position, transform.rotation);
            switchCoroutine = StartCoroutine(SwitchPrefabs());
        }
    }

    private IEnumerator SwitchPrefabs()
    {
        while (true)
        {
            yield return new WaitForSeconds(prefabIntervals[currentIndex].interval);
            // The current instance is destroyed before the index moves on, so at most one exists
            // at a time.
            Destroy(currentPrefab);
            currentIndex++;
            // After the last interval the final instance is gone and the coroutine ends.
            if (currentIndex >= prefabIntervals.Length)
                yield break;
            currentPrefab = Instantiate(prefabIntervals[currentIndex].prefab, transform.position, transform.rotation);
        }
    }

    [System.Serializable]
    public struct PrefabInterval
    {
        public GameObject prefab;
        public float interval;
    }
}

/// <summary>
/// Spawns a replacement when this object is destroyed and removes it after destroyDelay seconds.
/// </summary>
public class ReplaceOnDestroy : MonoBehaviour
{
    public GameObject replacementPrefab;
    public float destroyDelay = 1f;
    public Vector3 rotationAngle = new Vector3(0f, 45f, 0f);

    private void OnDestroy()
    {
        if (replacementPrefab != null)
        {
            GameObject replacement = Instantiate(replacementPrefab, transform.position, Quaternion.Euler(rotationAngle));
            Destroy(replacement, destroyDelay);
        }
    }
}
