using UnityEngine;

/// <summary>
/// Fireball that shakes the camera and destroys itself when it hits the ground or the player.
/// </summary>
public class Meteorite : MonoBehaviour
{
    Vibrator vibrator;

    void Start()
    {
        // Needs a Vibrator in the scene; ShakeCamera is called on it on every hit.
        vibrator = FindObjectOfType<Vibrator>();
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            vibrator.ShakeCamera();
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "Player")
        {
            vibrator.ShakeCamera();

            // Pushes the player downward with twice gravity, scaled by mass so the effect is the
            // same for any mass.
            coll.gameObject.GetComponent<Rigidbody>().AddForce(Physics.gravity * 2 * coll.gameObject.GetComponent<Rigidbody>().mass);

            coll.gameObject.GetComponent<player>().HealthSystem(-1);

            Destroy(gameObject);
        }
            
    }
}
