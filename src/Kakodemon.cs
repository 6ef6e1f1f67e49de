using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flying enemy that rises to height 3, fires one projectile, then sinks and is destroyed.
/// </summary>
public class Kakodemon : MonoBehaviour
{
    Transform _player;
    [SerializeField] Transform _scope;

    [SerializeField] GameObject _projectilePrefab;
    [SerializeField] SpriteRenderer _spriteRenderer;

    bool _moveUp = true;
    bool _isAtticking = false;

    void Start()
    {
        _player = FindObjectOfType<player>().transform;

        // Flips the sprite when spawned left of the player so it faces the player.
        if (gameObject.transform.position.x < _player.position.x)
        {
            _spriteRenderer.flipX = true;
        }
    }

    void Update()
    {
        if (_moveUp)
        {
            // Stops rising at 3, moving 0.05 units per frame, so the speed depends on frame rate.
            if (transform.position.y <= 3)
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.05f, transform.position.z);
        }

        // _isAtticking makes the attack fire once, even though y stays at or above 3 for a time.
        if (transform.position.y >= 3 && _isAtticking == false)
        {
            Attack();
        }

        
    }

    void Attack()
    {
        _isAtticking = true;
        // Overwrites the prefab field with the spawned instance; Attack runs only once, so it is
        // not cloned again.
        _projectilePrefab = Instantiate(_projectilePrefab, _scope.transform.position, Quaternion.identity);

        StartCoroutine(HideDamn());
        Die();
    }

    IEnumerator HideDamn()
    {
        // Stays at the top 0.2 s after firing before starting to fall.
        yield return new WaitForSeconds(0.2f);
        _moveUp = false;
    }

    void Die()
    {
        Destroy(gameObject, 5);
    }
}
