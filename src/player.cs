using UnityEngine;

/// <summary>
/// The player's health; the static isAlive flag tells every script whether the player lives.
/// </summary>
public class player : MonoBehaviour
{
    public static bool isAlive;

    [SerializeField] private int _health = 5;

    void Start()
    {
        // The flag is static and outlives a scene, so each new player starts alive again.
        isAlive = true;
    }

    public void HealthSystem(int amount)
    {
        _health += amount;
        if (_health <= 0)
        {
            isAlive = false;
        }
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Health")
        {
            HealthSystem(1);
            Destroy(coll.gameObject);
        }
    }
}
