using UnityEngine;

/// <summary>
/// Fast enemy (4 units per second) with the same contact and bullet rules as Damn.
/// </summary>
public class DamnFast : MonoBehaviour
{
    private float MoveSpeed = 4f;
    private GameObject[] Target;
    private Rigidbody enemyRigidbody;
    private float RepulsionForce = 2f;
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
        // Target[0] is assumed to exist; FindGameObjectsWithTag must have found the player at
        // Start.
        Vector3 direction = (Target[0].transform.position - transform.position).normalized;

        Vector3 movement = direction * MoveSpeed * Time.deltaTime;

        enemyRigidbody.MovePosition(transform.position + movement);
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<player>().HealthSystem(-1);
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
            DamnGenerate.AliveDamnCount--;
            Destroy(gameObject);
            Destroy(coll.gameObject);
        }
    }
}
