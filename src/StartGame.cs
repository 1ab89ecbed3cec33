/*
 * Loads the scene named "PoisonMap" when StartPoisonGame is called, and holds references to the
 * spawn and player movement components.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    public SpawnPlayers spawnPlayers;
    public PlayerMovement playerMovement;

    void Start()
    {
    }

    public void Update()
    {
    }

    public void StartPoisonGame()
    {
        SceneManager.LoadScene("PoisonMap");
    }
}
