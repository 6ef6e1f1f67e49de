using UnityEngine;

/// <summary>
/// Slow enemy (0.5 units per second) that costs 2 health on contact and takes two bullets.
/// </summary>
public class DamnBig : MonoBehaviour
{
    private float MoveSpeed = 0.5f;
    private GameObject[] Target;
    private Rigidbody enemyRigidbody;
    private float RepulsionForce = 2f;
    private int Health = 2;
    void Start()
    {
        enemyRigidbody = GetComponent<Rigidbody>();
        Target = GameObject.FindGameObjectsWithTag("Player");
    }

    void FixedUpdate()
    {
        if (player.isAlive)
        {
            MoveToPlayer();
        }
    }

    void MoveToPlayer()
    {
        Vector3 direction = (Target[0].transform.position - transform.position).normalized;

        Vector3 movement = direction * MoveSpeed * Time.deltaTime;

        enemyRigidbody.MovePosition(transform.position + movement);
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Contact always kills it regardless of remaining Health.
            coll.gameObject.GetComponent<player>().HealthSystem(-2);
            DamnGenerate.AliveDamnCount--;
            Destroy(gameObject);
        }

        if (coll.gameObject.tag == "Damn")
        {
            Vector3 repulsionDirection = transform.position - coll.transform.position;

            repulsionDirection.Normalize();

            enemyRigidbody.AddForce(repulsionDirection * RepulsionForce, ForceMode.Impulse);
        }

        if (coll.gameObject.tag == "Bullet")
        {
            // The bullet is always consumed; the count drops only on the hit that takes Health to
            // 0.
            Health--;
            if (Health <= 0)
            {
                DamnGenerate.AliveDamnCount--;
                Destroy(gameObject);
            }
            Destroy(coll.gameObject);
        }
    }
}
