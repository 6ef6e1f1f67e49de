using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the game-over menu once the player is dead.
/// </summary>
public class GameOver : MonoBehaviour
{
    [SerializeField] private GameObject _GameOverMenu;

    // Update is called once per frame
    void Update()
    {
        // Checked every frame; SetActive(true) on an active object does nothing.
        if (player.isAlive == false)
        {
            GameIsOver();
        }
    }

    void GameIsOver()
    {
        _GameOverMenu.SetActive(true);
    }
}
