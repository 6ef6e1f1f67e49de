using System.Collections;
using UnityEngine;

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
