/*
 * Runs each round. Start copies the player names from a prefab and holds all movement behind a
 * 3-2-1 countdown by setting isPaused. It then begins powerup spawning and, on the matching scene,
 * starts endless meteor or laser cycles. Update watches each shape's Powerup component, and every
 * pickup it sees starts one delayed powerup spawn and clears the flag. On the space scene it also
 * lowers gravity or drag for shapes whose powerup flag is set. The movement scripts read isPaused,
 * and DeathBlock reads maps and the names.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public StartGame game;
    public string[] maps;
    public TextMeshProUGUI countdownText;
    /// <summary>
    /// ogFontSize keeps the countdown's starting size so that "Fight!" can be drawn 15 points
    /// larger.
    /// </summary>
    private float ogFontSize, camZoomSpeed = 100, meteorWaitTime = 3, laserWaitTime = 3;
    public bool isPaused;
    private Powerup circlePowerup1, squarePowerup1, trianglePowerup1, starPowerup1;
    private Powerup circlePowerup2, squarePowerup2, trianglePowerup2, starPowerup2;
    public GameObject gameManagerPrefab, mainCamera, meteor;
    public GameObject[] lasers, powerups;
    public GameObject powerupSpawn;
    public string p1Name;
    public string p2Name;

    public void Start()
    {
        // Assigned in Start, so GameManager.instance stays null for any script that reads it
        // before this runs.
        instance = this;
        p1Name = gameManagerPrefab.GetComponent<GameManager>().p1Name;
        p2Name = gameManagerPrefab.GetComponent<GameManager>().p2Name;
        isPaused = false;
        ogFontSize = countdownText.fontSize;
        // Captured once, and only objects active at this moment are found; LaserTime toggles these
        // same objects.
        lasers = GameObject.FindGameObjectsWithTag("Laser");

        Debug.Log("Going to start the round");
        StartCoroutine(StartRound());

        if (SceneManager.GetActiveScene().name.Equals("SpaceMap"))
        {
            StartCoroutine(MeteorTime());
        }

        if (SceneManager.GetActiveScene().name.Equals("LaserMap"))
        {
            StartCoroutine(LaserTime());
        }
    }

    void Update()
    {
        // Names are copied again every frame, so changes on the prefab's component show up here.
        p1Name = gameManagerPrefab.GetComponent<GameManager>().p1Name;
        p2Name = gameManagerPrefab.GetComponent<GameManager>().p2Name;
        var shapeManager = GameObject.Find("ShapeManager").GetComponent<ShapeManager>();

        if (SceneManager.GetActiveScene().name.Equals("SpaceMap"))
        {
            if (shapeManager.circleG != null)
            {
                if (Powerup.instance.isCircle1)
                {
                    // A fixed 0.5 rather than a fraction of the current value, so applying it
                    // every frame does not keep shrinking gravity.
                    shapeManager.circleG.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }
            }

            if (shapeManager.squareG != null)
            {
                if (Powerup.instance.isSquare1)
                {
                    shapeManager.squareG.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }
            }

            if (shapeManager.triangleG != null)
            {
                if (Powerup.instance.isTriangle1)
                {
                    // The drag comes from the base triangle, not from triangleG itself, so
                    // repeating this each frame gives the same result: a base drag of 3 yields 1
                    // rather than shrinking toward zero.
                    shapeManager.triangleG.GetComponent<Rigidbody2D>().drag = shapeManager.triangle.GetComponent<Rigidbody2D>().drag / 3f;
                }
            }

            if (shapeManager.starG != null)
            {
                if (Powerup.instance.isStar1)
                {
                    shapeManager.starG.GetComponent<Rigidbody2D>().drag = shapeManager.star.GetComponent<Rigidbody2D>().drag / 2f;
                }
            }

            if (shapeManager.circleG2 != null)
            {
                if (Powerup.instance.isCircle2)
                {
                    shapeManager.circleG2.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }
            }

            if (shapeManager.squareG2 != null)
            {
                if (Powerup.instance.isSquare2)
                {
                    shapeManager.squareG2.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
                }
            }

            if (shapeManager.triangleG2 != null)
            {
                if (Powerup.instance.isTriangle2)
                {
                    shapeManager.triangleG2.GetComponent<Rigidbody2D>().drag = shapeManager.triangle2.GetComponent<Rigidbody2D>().drag / 3f;
                }
            }

            if (shapeManager.starG2 != null)
            {
                if (Powerup.instance.isStar2)
                {
                    shapeManager.starG2.GetComponent<Rigidbody2D>().drag = shapeManager.star2.GetComponent<Rigidbody2D>().drag / 2f;
                }
            }
        }

        // A reference is refreshed only while its shape exists; otherwise the previously stored
        // reference stays in place.
        if (shapeManager.circleG != null)
        {
            circlePowerup1 = shapeManager.circleG.GetComponent<Powerup>();
        }

        if (shapeManager.squareG != null)
        {
            squarePowerup1 = shapeManager.squareG.GetComponent<Powerup>();
        }

        if (shapeManager.triangleG != null)
        {
            trianglePowerup1 = shapeManager.triangleG.GetComponent<Powerup>();
        }

        if (shapeManager.starG != null)
        {
            starPowerup1 = shapeManager.starG.GetComponent<Powerup>();
        }

        if (shapeManager.circleG2 != null)
        {
            circlePowerup2 = shapeManager.circleG2.GetComponent<Powerup>();
        }

        if (shapeManager.squareG2 != null)
        {
            squarePowerup2 = shapeManager.squareG2.GetComponent<Powerup>();
        }

        if (shapeManager.triangleG2 != null)
        {
            trianglePowerup2 = shapeManager.triangleG2.GetComponent<Powerup>();
        }

        if (shapeManager.starG2 != null)
        {
            starPowerup2 = shapeManager.starG2.GetComponent<Powerup>();
        }

        // Clearing pickedUp right after starting the coroutine makes each pickup start exactly one
        // spawn instead of one per frame.
        if (circlePowerup1 != null && circlePowerup1.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            circlePowerup1.pickedUp = false;
        }

        if (squarePowerup1 != null && squarePowerup1.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            squarePowerup1.pickedUp = false;
        }

        if (trianglePowerup1 != null && trianglePowerup1.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            trianglePowerup1.pickedUp = false;
        }

        if (starPowerup1 != null && starPowerup1.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            starPowerup1.pickedUp = false;
        }

        if (circlePowerup2 != null && circlePowerup2.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            circlePowerup2.pickedUp = false;
        }

        if (squarePowerup2 != null && squarePowerup2.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            squarePowerup2.pickedUp = false;
        }

        if (trianglePowerup2 != null && trianglePowerup2.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            trianglePowerup2.pickedUp = false;
        }

        if (starPowerup2 != null && starPowerup2.pickedUp)
        {
            StartCoroutine(SpawnPowerup());
            starPowerup2.pickedUp = false;
        }
    }
    IEnumerator MeteorTime()
    {
        // Each run starts a fresh copy after spawning, so a meteor drops from (0, 9) every
        // meteorWaitTime seconds for as long as this object lives.
        yield return new WaitForSeconds(meteorWaitTime);
        Instantiate(meteor, new Vector3(0, 9, 0), Quaternion.identity);
        StartCoroutine(MeteorTime());
    }

    IEnumerator LaserTime()
    {
        for (int i = 0; i < lasers.Length; i++)
        {
            if (lasers[i] != null)
            {
                // The int overload gives whole seconds from 5 to 10. Each laser in turn is
                // switched off for that long and then back on after the same wait, and then the
                // whole cycle restarts.
                laserWaitTime = Random.Range(5, 11);
                yield return new WaitForSeconds(laserWaitTime);
                lasers[i].SetActive(false);
                yield return new WaitForSeconds(laserWaitTime);
                lasers[i].SetActive(true);
            }
        }
        StartCoroutine(LaserTime());
    }

    IEnumerator StartRound()
    {
        Debug.Log("Started round");
        int randomMap = Random.Range(0, maps.Length);
        for (int i = 0; i < maps.Length; i++)
        {
            if (i == randomMap)
            {
                Debug.Log("Loaded scene");
            }
        }
        // isPaused stays true through the three one-second counts, which freezes both movement
        // scripts; it clears as "Fight!" appears.
        isPaused = true;
        countdownText.GetComponent<Animator>().SetTrigger("ScaleCount");
        countdownText.text = "3";
        yield return new WaitForSeconds(1);
        countdownText.GetComponent<Animator>().SetTrigger("ScaleCount");
        countdownText.text = "2";
        yield return new WaitForSeconds(1);
        countdownText.GetComponent<Animator>().SetTrigger("ScaleCount");
        countdownText.text = "1";
        yield return new WaitForSeconds(1);
        countdownText.fontSize = ogFontSize + 15;
        countdownText.text = "Fight!";
        isPaused = false;
        yield return new WaitForSeconds(1);
        countdownText.gameObject.SetActive(false);
        // The first powerup arrives about three seconds after the countdown text is hidden,
        // because SpawnPowerup waits before spawning.
        StartCoroutine(SpawnPowerup());
    }

    IEnumerator SpawnPowerup()
    {
        yield return new WaitForSeconds(3);
        BoxCollider2D box = powerupSpawn.GetComponent<BoxCollider2D>();

        // Bounds are the collider's size centred on the spawn object's position: a position of (0,
        // 2) with size (10, 4) gives x in [-5, 5] and y in [0, 4].
        float minX = box.transform.position.x - box.size.x / 2;
        float maxX = box.transform.position.x + box.size.x / 2;
        float minY = box.transform.position.y - box.size.y / 2;
        float maxY = box.transform.position.y + box.size.y / 2;

        Debug.Log("Min: (" + minX + ", " + minY + ")");
        Debug.Log("Max: (" + maxX + ", " + maxY + ")");

        Vector2 spawnPosition = new Vector2(Random.Range(minX, maxX), Random.Range(minY, maxY));

        // The index runs from 0 to powerups.Length - 1, so each prefab in the array is equally
        // likely.
        int randomPowerup = Random.Range(0, powerups.Length);
        Instantiate(powerups[randomPowerup], spawnPosition, Quaternion.identity);
    }
}
