using UnityEngine;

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
