using UnityEngine;

/// <summary>
/// Drops a fireball from each spawn point and marks the ground below it with a danger zone.
/// </summary>
public class MeteoriteGenerator : MonoBehaviour
{
    [SerializeField] private GameObject[] EmptyGenerateMeteorite;

    [SerializeField] private GameObject MeteoritePrefab;

    [SerializeField] private GameObject DangerZonePrefab;

    [SerializeField] private float GroundHeight = 0f;

    public void StartGenerate()
    {
        foreach (GameObject point in EmptyGenerateMeteorite)
        {
            Vector3 position = point.transform.position;
            Instantiate(MeteoritePrefab, position, Quaternion.identity);
            Instantiate(DangerZonePrefab, new Vector3(position.x, GroundHeight, position.z), Quaternion.identity);
        }
    }
}
