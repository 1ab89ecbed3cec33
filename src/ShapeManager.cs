/*
 * Lets each of two players swap their shape among four templates by key press while keeping their
 * momentum. Start copies the sprites chosen in SkinManager onto the eight templates and takes over
 * the two player objects SpawnPlayers already created. Each swap in Update finds the current shape
 * by its tag, saves its velocity and destroys it. It then instantiates the chosen template at the
 * old position, restores the velocity and writes the new object back to SpawnPlayers, so the next
 * swap starts from it. Each player has one cooldown shared by all four of their keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class ShapeManager : MonoBehaviour {
    public static ShapeManager instance;

    /// <summary>
    /// Player 1 templates: Start paints them with skins 1 to 4, and Update instantiates them on a
    /// swap.
    /// </summary>
    public GameObject square;
    public GameObject triangle;
    public GameObject circle;
    public GameObject star;

    /// <summary>
    /// Player 2 templates, painted with skins 5 to 8.
    /// </summary>
    public GameObject square2;
    public GameObject triangle2;
    public GameObject circle2;
    public GameObject star2;

    public SpawnPlayers spawnPlayers;

    /// <summary>
    /// Last spawned instance of each shape; the circle slots start out as the players' initial
    /// objects from SpawnPlayers.
    /// </summary>
    public GameObject circleG;
    public GameObject squareG;
    public GameObject triangleG;
    public GameObject starG;

    public GameObject circleG2;
    public GameObject squareG2;
    public GameObject triangleG2;
    public GameObject starG2;

    /// <summary>
    /// Time.time after which player 1 may swap again; it starts at 0, so the first swap is not
    /// delayed.
    /// </summary>
    private float spawnCooldown;
    private float spawnCooldown2;
    /// <summary>
    /// Seconds between swaps: with 2 and a swap at Time.time 5, the next swap is accepted only once
    /// Time.time passes 7.
    /// </summary>
    public float spawnCooldownTime = 2.0f;
    public float spawnCooldownTime2 = 2.0f;

    void Start() {
        // SpawnPlayers creates both players in its Awake, so these references are the live
        // objects; they get the same -20 degree tilt that every spawned circle gets.
        circleG = spawnPlayers.playerShape;
        circleG2 = spawnPlayers.player2Shape;
        circleG.transform.rotation = Quaternion.Euler(0f, 0f, -20f);
        circleG2.transform.rotation = Quaternion.Euler(0f, 0f, -20f);

        // selectedSkin1 to selectedSkin8 carry the sprites that SkinManager.FinishButton copied
        // from its previews, in circle, square, triangle, star order for each player.
        circle.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin1.GetComponent<SpriteRenderer>().sprite;
        square.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin2.GetComponent<SpriteRenderer>().sprite;
        triangle.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin3.GetComponent<SpriteRenderer>().sprite;
        star.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin4.GetComponent<SpriteRenderer>().sprite;
    
        circle2.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin5.GetComponent<SpriteRenderer>().sprite;
        square2.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin6.GetComponent<SpriteRenderer>().sprite;
        triangle2.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin7.GetComponent<SpriteRenderer>().sprite;
        star2.GetComponent<SpriteRenderer>().sprite = SkinManager.instance.selectedSkin8.GetComponent<SpriteRenderer>().sprite;
    }

    void Update() {
        // Key 1 picks the circle for player 1. A successful swap pushes spawnCooldown forward
        // within this frame, so pressing 1 and 2 together swaps only once.
        if(Input.GetKeyDown(KeyCode.Alpha1) && Time.time > spawnCooldown) {
            // Relies on player 1's current shape being the object tagged Player.
            GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
            Vector2 oldVelocity = oldPlayer.GetComponent<Rigidbody2D>().velocity;

            // Destroy takes effect at the end of the frame, so spawnPlayers.playerShape can still
            // be read for its position below.
            Destroy(oldPlayer);

            circleG = Instantiate(circle, spawnPlayers.playerShape.transform.position, Quaternion.identity);
            // Only circles get the -20 degree z tilt; the other shapes spawn with identity
            // rotation.
            circleG.transform.rotation = Quaternion.Euler(0f, 0f, -20f);
            // Carrying the velocity over keeps a mid-air swap from stopping the player.
            circleG.GetComponent<Rigidbody2D>().velocity = oldVelocity;
            circle.transform.position = spawnPlayers.playerShape.transform.position;
            // Updates the shared reference, so SpawnPlayers and the next swap see the new object.
            spawnPlayers.playerShape = circleG;
            spawnCooldown = Time.time + spawnCooldownTime;
        }

        // Player 2 picks the circle with keypad 1 or top-row 7; keypad 2 to 4 and keys 8, 9 and 0
        // follow for square, triangle and star.
        if(Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha7)) {
            if(Time.time > spawnCooldown2) {
                // Player 2's current shape is found by the Player2 tag, and its swaps use their
                // own cooldown.
                GameObject oldPlayer2 = GameObject.FindGameObjectWithTag("Player2");
                Vector2 oldVelocity2 = oldPlayer2.GetComponent<Rigidbody2D>().velocity;

                Destroy(oldPlayer2);

                circleG2 = Instantiate(circle2, spawnPlayers.player2Shape.transform.position, Quaternion.identity);
                circleG2.transform.rotation = Quaternion.Euler(0f, 0f, -20f);
                circleG2.GetComponent<Rigidbody2D>().velocity = oldVelocity2;
                circle2.transform.position = spawnPlayers.player2Shape.transform.position;
                spawnPlayers.player2Shape = circleG2;
                spawnCooldown2 = Time.time + spawnCooldownTime2;
            }
        }

        // Key 2 swaps player 1 to the square by the same steps as the circle, without the tilt.
        if(Input.GetKeyDown(KeyCode.Alpha2) && Time.time > spawnCooldown) {
            GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
            Vector2 oldVelocity = oldPlayer.GetComponent<Rigidbody2D>().velocity;

            Destroy(oldPlayer);

            squareG = Instantiate(square, spawnPlayers.playerShape.transform.position, Quaternion.identity);
            squareG.GetComponent<Rigidbody2D>().velocity = oldVelocity;
            square.transform.position = spawnPlayers.playerShape.transform.position;
            spawnPlayers.playerShape = squareG;
            spawnCooldown = Time.time + spawnCooldownTime;
        }

        // Keypad 2 or key 8 gives player 2 the square.
        if(Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha8)) {
            if(Time.time > spawnCooldown2) {
                GameObject oldPlayer2 = GameObject.FindGameObjectWithTag("Player2");
                Vector2 oldVelocity2 = oldPlayer2.GetComponent<Rigidbody2D>().velocity;

                Destroy(oldPlayer2);

                squareG2 = Instantiate(square2, spawnPlayers.player2Shape.transform.position, Quaternion.identity);
                squareG2.GetComponent<Rigidbody2D>().velocity = oldVelocity2;
                square2.transform.position = spawnPlayers.player2Shape.transform.position;
                spawnPlayers.player2Shape = squareG2;
                spawnCooldown2 = Time.time + spawnCooldownTime2;
            }
        }

        // Key 3 swaps player 1 to the triangle, under the same shared cooldown.
        if(Input.GetKeyDown(KeyCode.Alpha3) && Time.time > spawnCooldown) {
            GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
            Vector2 oldVelocity = oldPlayer.GetComponent<Rigidbody2D>().velocity;

            Destroy(oldPlayer);

            triangleG = Instantiate(triangle, spawnPlayers.playerShape.transform.position, Quaternion.identity);
            triangleG.GetComponent<Rigidbody2D>().velocity = oldVelocity;
            triangle.transform.position = spawnPlayers.playerShape.transform.position;
            spawnPlayers.playerShape = triangleG;
            spawnCooldown = Time.time + spawnCooldownTime;
        }

        // Keypad 3 or key 9 gives player 2 the triangle.
        if(Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha9)) {
            if(Time.time > spawnCooldown2) {
                GameObject oldPlayer2 = GameObject.FindGameObjectWithTag("Player2");
                Vector2 oldVelocity2 = oldPlayer2.GetComponent<Rigidbody2D>().velocity;

                Destroy(oldPlayer2);

                triangleG2 = Instantiate(triangle2, spawnPlayers.player2Shape.transform.position, Quaternion.identity);
                triangleG2.GetComponent<Rigidbody2D>().velocity = oldVelocity2;
                triangle2.transform.position = spawnPlayers.player2Shape.transform.position;
                spawnPlayers.player2Shape = triangleG2;
                spawnCooldown2 = Time.time + spawnCooldownTime2;
            }
        }

        // Key 4 swaps player 1 to the star.
        if(Input.GetKeyDown(KeyCode.Alpha4) && Time.time > spawnCooldown) {
            GameObject oldPlayer = GameObject.FindGameObjectWithTag("Player");
            Vector2 oldVelocity = oldPlayer.GetComponent<Rigidbody2D>().velocity;

            Destroy(oldPlayer);

            starG = Instantiate(star, spawnPlayers.playerShape.transform.position, Quaternion.identity);
            starG.GetComponent<Rigidbody2D>().velocity = oldVelocity;
            star.transform.position = spawnPlayers.playerShape.transform.position;
            spawnPlayers.playerShape = starG;
            spawnCooldown = Time.time + spawnCooldownTime;
        }

        // Keypad 4 or key 0 gives player 2 the star.
        if(Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha0)) {
            if(Time.time > spawnCooldown2) {
                GameObject oldPlayer2 = GameObject.FindGameObjectWithTag("Player2");
                Vector2 oldVelocity2 = oldPlayer2.GetComponent<Rigidbody2D>().velocity;

                Destroy(oldPlayer2);

                starG2 = Instantiate(star2, spawnPlayers.player2Shape.transform.position, Quaternion.identity);
                starG2.GetComponent<Rigidbody2D>().velocity = oldVelocity2;
                star2.transform.position = spawnPlayers.player2Shape.transform.position;
                spawnPlayers.player2Shape = starG2;
                spawnCooldown2 = Time.time + spawnCooldownTime2;
            }
        }
    }
}
