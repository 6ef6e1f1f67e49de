using UnityEngine;

/// <summary>
/// Removes this object 3.1 seconds after it appears.
/// </summary>
public class DangerZone : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 3.1f);
    }
}
