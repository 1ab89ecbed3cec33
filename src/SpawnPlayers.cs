/*
 * Creates both player objects at tagged spawn points when the scene loads. It exposes them as
 * playerShape and player2Shape, which ShapeManager reads and replaces on every shape swap.
 */
using UnityEngine;

public class SpawnPlayers : MonoBehaviour {
    public static SpawnPlayers instance;

    public GameObject playerPref;
    public GameObject playerPref2;

    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    private int randNum1;
    private int randNum2;

    public GameObject playerShape;
    public GameObject player2Shape;

    private Transform spawnPoint1;
    private Transform spawnPoint2;

    /// <summary>
    /// Awake runs before any Start in the loaded scene, so ShapeManager.Start already finds both
    /// players here. Both spawn point tags must be present in the scene.
    /// </summary>
    void Awake() {
        instance = this;
        spawnPoint1 = GameObject.FindGameObjectWithTag("SpawnPoint").transform;

        spawnPoint2 = GameObject.FindGameObjectWithTag("SpawnPoint2").transform;

        InstantiatePlayer1();
        InstantiatePlayer2();
    }

    public void InstantiatePlayer1() {
        playerShape = Instantiate(playerPref, spawnPoint1.position, Quaternion.identity);
    }

    public void InstantiatePlayer2() {
        player2Shape = Instantiate(playerPref2, spawnPoint2.position, Quaternion.identity);
    }
}
