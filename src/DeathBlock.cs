/*
 * Ends a round when a player touches this trigger. It refreshes both player references and names
 * from the GameManager, sets the win flags for whoever is still standing, hides the touching
 * player and spawns a death effect. The GameOver coroutine then shakes the camera, fades in the
 * winner text, waits three seconds and loads a random scene from GameManager.instance.maps.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathBlock : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it refers to the DeathBlock that started most recently.
    /// </summary>
    public static DeathBlock instance;
    public GameManager gameManager;
    public SpawnPlayers spawnPlayers;
    public TextMeshProUGUI gameOverText;
    [HideInInspector]
    public bool player1Win, player2Win, gameOver;
    public GameObject deathEffect, comet;
    GameObject player1, player2;
    Animator cameraAnimator;
    int count;
    public string p1Name, p2Name;

    public void Start()
    {
        instance = this;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        count = 0;
        player1 = GameObject.FindGameObjectWithTag("Player");
        player2 = GameObject.FindGameObjectWithTag("Player2");
        cameraAnimator = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Animator>();
    }

    /// <summary>
    /// Players are looked up again on every touch because they may have been spawned or deactivated
    /// since Start. A missing tag gives null, which the checks below allow for.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        player1 = GameObject.FindGameObjectWithTag("Player");
        p1Name = gameManager.p1Name;
        player2 = GameObject.FindGameObjectWithTag("Player2");
        p2Name = gameManager.p2Name;

        if (other.tag == "Player")
        {
            gameOver = true;
            // If the other player is missing or inactive, neither flag is set here, so player1Win
            // and player2Win keep the values they already held.
            if (player2 != null && player2.activeInHierarchy)
            {
                if (player2.activeInHierarchy || player2 != null)
                {
                    Debug.Log("Player 2 is still alive");
                    count++;
                    player1Win = false;
                    player2Win = true;
                }
                else
                {
                    Debug.Log("Player 2 is not alive");
                    player1Win = true;
                    player2Win = false;
                }
            }
            Debug.Log(player1Win.ToString() + player2Win.ToString());
            // FindGameObjectWithTag returns only active objects, so once this player is
            // deactivated, a touch by the other player no longer finds it and leaves the win flags
            // as they are.
            other.gameObject.SetActive(false);
            Instantiate(deathEffect, other.transform.position, Quaternion.identity);
            StartCoroutine(GameOver());
        }

        if (other.tag == "Player2")
        {
            gameOver = true;
            if (player1 != null && player1.activeInHierarchy)
            {
                if (player1.activeInHierarchy || player1 != null)
                {
                    Debug.Log("Player 1 still alive");
                    player1Win = true;
                    player2Win = false;
                }
                else
                {
                    Debug.Log("Player 1 not alive");
                    player1Win = false;
                    player2Win = true;
                }
            }
            Debug.Log(player1Win.ToString() + player2Win.ToString());
            count++;
            other.gameObject.SetActive(false);
            Instantiate(deathEffect, other.transform.position, Quaternion.identity);
            StartCoroutine(GameOver());
        }
    }

    IEnumerator GameOver()
    {
        cameraAnimator.SetTrigger("shake");
        gameOverText.gameObject.SetActive(true);
        gameOverText.GetComponent<Animator>().Play("GameOverFade");
        // The winner name is read fresh from the GameManager found by name; if neither flag is
        // set, the text keeps whatever it already held.
        if (player1Win)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            p1Name = gameManager.p1Name;
            Debug.Log("P1 Name: " + p1Name);
            gameOverText.text = p1Name + " Wins!";
        }
        else if (player2Win)
        {
            gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            p2Name = gameManager.p2Name;
            Debug.Log("P2 Name: " + p2Name);
            gameOverText.text = p2Name + " Wins!";
        }
        else
        {
            Debug.Log("else");
        }
        // Three seconds lets the fade and shake play before the scene is replaced.
        yield return new WaitForSeconds(3);
        RandomMap();
    }

    public void RandomMap()
    {
        var maps = GameManager.instance.maps;
        // The int overload excludes the upper bound, so with three maps the index is 0, 1 or 2.
        var mapToLoad = Random.Range(0, maps.Length);

        SceneManager.LoadScene(maps[mapToLoad]);
    }

    IEnumerator SpaceComet()
    {
        yield return new WaitForSeconds(3);
        Instantiate(comet, new Vector3(0, 7, 0), Quaternion.identity);
    }
}
