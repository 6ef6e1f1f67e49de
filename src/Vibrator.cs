using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera it sits on for a short time, then puts it back where it was.
/// </summary>
public class Vibrator : MonoBehaviour
{
    [SerializeField] private float _duration = 0.3f;
    [SerializeField] private float _magnitude = 0.2f;

    private Vector3 _startPosition;

    void Start()
    {
        // Taken once, so shakes that overlap still end in the same place.
        _startPosition = transform.position;
    }

    public void ShakeCamera()
    {
        print("Камера трясется!");
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        float elapsed = 0f;
        while (elapsed < _duration)
        {
            transform.position = _startPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * _magnitude;
            elapsed += Time.deltaTime;
            yield return null;
        }
        transform.position = _startPosition;
    }
}
