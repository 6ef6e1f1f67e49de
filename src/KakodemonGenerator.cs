using UnityEngine;

/// <summary>
/// Places one kakodemon at each spawn point.
/// </summary>
public class KakodemonGenerator : MonoBehaviour
{
    [SerializeField] private GameObject[] EmptyGenerateKakodemon;

    [SerializeField] private GameObject KakodemonPrefab;

    public void StartGenerate()
    {
        foreach (GameObject point in EmptyGenerateKakodemon)
        {
            Instantiate(KakodemonPrefab, point.transform.position, Quaternion.identity);
        }
    }
}
