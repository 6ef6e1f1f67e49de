using UnityEngine;

/// <summary>
/// Places one health pickup at a randomly chosen spawn point.
/// </summary>
public class HealthGenerate : MonoBehaviour
{
    [SerializeField] private GameObject[] EmptyGenerateHealth;

    [SerializeField] private GameObject HealtPrifabe;

    public void StartGenerate()
    {
        // The array must not be empty, or the index is out of range.
        Instantiate(HealtPrifabe, EmptyGenerateHealth[Random.Range(0, EmptyGenerateHealth.Length)].transform.position, Quaternion.identity);

    }
}
