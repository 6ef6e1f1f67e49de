using UnityEngine;

/// <summary>
/// Basic enemy that walks toward the first object tagged Player and costs 1 health on contact.
/// </summary>
public class Damn : MonoBehaviour
{
    private float MoveSpeed = 2f;
    private GameObject[] Target;
    private Rigidbody enemyRigidbody;
    private float RepulsionForce = 2f;
    void Start()
    {
        enemyRigidbody = GetComponent<Rigidbody>();
        // Target[0] is used later, so the scene must hold at least one object tagged Player by
        // Start.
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

        // 2 units per second; deltaTime inside FixedUpdate is the fixed step, e.g. 0.02 s gives
        // 0.04 units.
        Vector3 movement = direction * MoveSpeed * Time.deltaTime;

        enemyRigidbody.MovePosition(transform.position + movement);
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<player>().HealthSystem(-1); 
            // Every path that destroys this enemy decrements the shared count that ends the wave
            // early.
            DamnGenerate.AliveDamnCount--;
            Destroy(gameObject);     
        }

        if (coll.gameObject.tag == "Damn")
        {
            // Pushes overlapping enemies apart so they do not stack on one spot.
            Vector3 repulsionDirection = transform.position - coll.transform.position;

            repulsionDirection.Normalize();

            enemyRigidbody.AddForce(repulsionDirection * RepulsionForce, ForceMode.Impulse);
        }

        if (coll.gameObject.tag == "Bullet")
        {
            DamnGenerate.AliveDamnCount--;
            Destroy(gameObject);
            Destroy(coll.gameObject);
        }
    }
}
