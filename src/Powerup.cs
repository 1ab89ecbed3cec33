using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//powerup behavior
//speed 
public class Powerup : MonoBehaviour
{
    public static Powerup instance;
    private SpawnPlayers spawnPlayers;
    private ShapeManager shapeManager;

    //prefab objects
    public GameObject speedPowerup;
    public GameObject powerupEffect;
    public GameObject largePowerup;
    public GameObject bulletPrefab;
    public GameObject starBulletPrefab;
    public GameObject starBulletPrefab2;

    //miscellaneous variables
    public bool pickedUp;
    public bool big;
    [HideInInspector]
    public bool isCircle1;
    [HideInInspector]
    public bool isSquare1;
    [HideInInspector]
    public bool isTriangle1;
    [HideInInspector]
    public bool isStar1;
    [HideInInspector]
    public bool isCircle2;
    [HideInInspector]
    public bool isSquare2;
    [HideInInspector]
    public bool isTriangle2;
    [HideInInspector]
    public bool isStar2;

    private float powerupTime = 4f;
    private float pMult = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        //size of bullet for triangles
        bulletPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 1);

        //power of bullet knockback
        bulletPrefab.GetComponent<BulletShot>().knockbackSpeed = 200;

        //find spawnPlayers script and shapeManager script
        spawnPlayers = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();
        shapeManager = GameObject.Find("ShapeManager").GetComponent<ShapeManager>();
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        //intermediary to find out which shape player one is
        if (shapeManager.circleG != null)
        {
            isCircle1 = spawnPlayers.playerShape.name == shapeManager.circleG.name;
        }
        if (shapeManager.squareG != null)
        {
            isSquare1 = spawnPlayers.playerShape.name == shapeManager.squareG.name;
        }
        if (shapeManager.triangleG != null)
        {
            isTriangle1 = spawnPlayers.playerShape.name == shapeManager.triangleG.name;
        }
        if (shapeManager.starG != null)
        {
            isStar1 = spawnPlayers.playerShape.name == shapeManager.starG.name;
        }

        //intermediary to find out which shape player two is
        if (shapeManager.circleG2 != null)
        {
            isCircle2 = spawnPlayers.player2Shape.name == shapeManager.circleG2.name;
        }
        if (shapeManager.squareG2 != null)
        {
            isSquare2 = spawnPlayers.player2Shape.name == shapeManager.squareG2.name;
        }
        if (shapeManager.triangleG2 != null)
        {
            isTriangle2 = spawnPlayers.player2Shape.name == shapeManager.triangleG2.name;
        }
        if (shapeManager.starG2 != null)
        {
            isStar2 = spawnPlayers.player2Shape.name == shapeManager.starG2.name;
        }

        //if speedpowerup is picked up by player one, create particle effect and start coroutine
        if (other.tag == "SpeedPowerup" && gameObject.tag == "Player")
        {
            //set boolean
            pickedUp = true;

            //instantiate particle at player
            Instantiate(powerupEffect, other.transform.position, Quaternion.identity);

            //disable speedpowerup
            other.gameObject.SetActive(false);

            //start speed coroutine for player one
            StartCoroutine(SpeedBoost1());
        }

        //if speedpowerup is picked up by player two, create particle effect and start coroutine
        else if (other.tag == "SpeedPowerup" && gameObject.tag == "Player2")
        {
            //set boolean
            pickedUp = true;

            Instantiate(powerupEffect, other.transform.position, Quaternion.identity);
            other.gameObject.SetActive(false);

            //start speed coroutine for player two
            StartCoroutine(SpeedBoost2());
        }

        //if growpowerup is picked up by player one, create particle effect and start coroutine
        if (other.tag == "GrowPowerup" && gameObject.tag == "Player")
        {
            pickedUp = true;

            //intantiate particle at player
            Instantiate(powerupEffect, other.transform.position, Quaternion.identity);

            //disable largepowerup
            other.gameObject.SetActive(false);

            //start size pwoerup coroutine for player one
            StartCoroutine(LargeBoost1());

        }

        //if growpowerup is picked up by player two, create particle effect and start coroutine
        else if (other.tag == "GrowPowerup" && gameObject.tag == "Player2")
        {
            pickedUp = true;

            //instantiate particle at player
            Instantiate(powerupEffect, other.transform.position, Quaternion.identity);

            //disable largepowerup
            other.gameObject.SetActive(false);

            //start size powerup coroutine for player two
            StartCoroutine(LargeBoost2());
        }
    }


    //start powerup behaviours for each shape type
    //coroutine for speed powerup for player one
    public IEnumerator SpeedBoost1()
    {
        //intermediary to find out which shape player one is
        if (shapeManager.circleG != null)
        {
            isCircle1 = spawnPlayers.playerShape.name == shapeManager.circleG.name;
        }
        if (shapeManager.squareG != null)
        {
            isSquare1 = spawnPlayers.playerShape.name == shapeManager.squareG.name;
        }
        if (shapeManager.triangleG != null)
        {
            isTriangle1 = spawnPlayers.playerShape.name == shapeManager.triangleG.name;
        }
        if (shapeManager.starG != null)
        {
            isStar1 = spawnPlayers.playerShape.name == shapeManager.starG.name;
        }

        //if circle is player one
        if (isCircle1)
        {
            //multiply player's movement speed
            PlayerMovement.instance.speed *= 1.25f;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to current speed
            PlayerMovement.instance.speed /= 1.25f;

            //disable powerup booleans
            pickedUp = false;
        }

        //if square is player one
        if (isSquare1)
        {
            //multiply player's movement speed
            SquareMovement.instance.speed *= 1.25f;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to current speed
            SquareMovement.instance.speed /= 1.25f;

            //disable powerup booleans
            pickedUp = false;
        }

        //if triangle is player one
        if (isTriangle1)
        {
            //multiply player's movement speed
            TriangleMovement.instance.speed *= 1.25f;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to current speed
            TriangleMovement.instance.speed /= 1.25f;

            //disable powerup booleans
            pickedUp = false;
        }

        //if star is player one
        if (isStar1)
        {
            //multiply player's movement speed
            StarMovement.instance.speed *= 1.25f;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to current speed
            StarMovement.instance.speed /= 1.25f;

            //disable powerup booleans
            pickedUp = false;
        }
    }

    //coroutine for speed powerup for player two
    IEnumerator SpeedBoost2()
    {
        //intermediary to find out which shape player two is
        if (shapeManager.circleG2 != null)
        {
            isCircle2 = spawnPlayers.player2Shape.name == shapeManager.circleG2.name;
        }
        if (shapeManager.squareG2 != null)
        {
            isSquare2 = spawnPlayers.player2Shape.name == shapeManager.squareG2.name;
        }
        if (shapeManager.triangleG2 != null)
        {
            isTriangle2 = spawnPlayers.player2Shape.name == shapeManager.triangleG2.name;
        }
        if (shapeManager.starG2 != null)
        {
            isStar2 = spawnPlayers.player2Shape.name == shapeManager.starG2.name;
        }

        //if circle is player two
        if (isCircle2)
        {
            //multiply player's movement speed
            Player2Movement.instance.speed *= pMult;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to current speed
            Player2Movement.instance.speed /= pMult;

            //disable powerup booleans
            pickedUp = false;
        }

        //if square is player two
        else if (isSquare2)
        {
            //multiply player's movement speed
            Square2Movement.instance.speed *= pMult;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to normal
            Square2Movement.instance.speed /= pMult;

            //disable powerup booleans
            pickedUp = false;
        }

        //if triangle is player two
        else if (isTriangle2)
        {
            //multiply player's movement speed
            Triangle2Movement.instance.speed *= pMult;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to current speed
            Triangle2Movement.instance.speed /= pMult;

            //disable powerup booleans
            pickedUp = false;
        }

        //if star is player two
        else if (isStar2)
        {
            //multiply player's movement speed
            Star2Movement.instance.speed *= pMult;

            //wait till duration finishes
            yield return new WaitForSeconds(powerupTime);

            //revert back to normal
            Star2Movement.instance.speed /= pMult;
            //disable powerup booleans
            pickedUp = false;
        }
    }

    //coroutine for size powerup for player one
    IEnumerator LargeBoost1()
    {

        
        //intermediary to find out which shape player one is
        if (shapeManager.circleG != null)
        {
            isCircle1 = spawnPlayers.playerShape.name == shapeManager.circleG.name;
        }
        if (shapeManager.squareG != null)
        {
            isSquare1 = spawnPlayers.playerShape.name == shapeManager.squareG.name;
        }
        if (shapeManager.triangleG != null)
        {
            isTriangle1 = spawnPlayers.playerShape.name == shapeManager.triangleG.name;
        }
        if (shapeManager.starG != null)
        {
            isStar1 = spawnPlayers.playerShape.name == shapeManager.starG.name;
        }

        //if circle is player one
        if (isCircle1)
        {
            //multiple player's size, mass, movement speed etc
            shapeManager.circleG.transform.localScale = new Vector2(pMult, pMult);
            shapeManager.circleG.GetComponent<Rigidbody2D>().mass *= 3;
            shapeManager.circleG.GetComponent<PlayerMovement>().speed *= 3f;
            shapeManager.circleG.GetComponent<PlayerMovement>().dashForce *= 3f;
            shapeManager.circleG.GetComponent<PlayerMovement>().groundCheckRadius *= pMult;
            shapeManager.circleG.GetComponent<PlayerMovement>().jumpSpeed *= 3;

            //wait till duration ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to current stats
            shapeManager.circleG.transform.localScale = new Vector2(1f, 1f);
            shapeManager.circleG.GetComponent<Rigidbody2D>().mass /= 3;
            shapeManager.circleG.GetComponent<PlayerMovement>().speed /= 3f;
            shapeManager.circleG.GetComponent<PlayerMovement>().dashForce /= 3f;
            shapeManager.circleG.GetComponent<PlayerMovement>().groundCheckRadius /= pMult;
            shapeManager.circleG.GetComponent<PlayerMovement>().jumpSpeed /= 3;

            //disable powerup bools
            pickedUp = false;
        }

        //if square is player one
        else if (isSquare1)
        {
            big = true;

            //multiply player's size, mass, movement speed etc
            shapeManager.squareG.transform.localScale = new Vector2(pMult, pMult);
            shapeManager.squareG.GetComponent<Rigidbody2D>().mass = 4;
            shapeManager.squareG.GetComponent<SquareMovement>().speed *= 3;
            shapeManager.squareG.GetComponent<SquareMovement>().groundCheckRadius *= pMult;
            shapeManager.squareG.GetComponent<SquareMovement>().jumpSpeed *= 2;

            //wait till powerup ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to normal size, mass and movement speed
            shapeManager.squareG.transform.localScale = new Vector2(1.1f, 1.1f);
            shapeManager.squareG.GetComponent<Rigidbody2D>().mass = .6f;
            shapeManager.squareG.GetComponent<SquareMovement>().speed /= 3;
            shapeManager.squareG.GetComponent<SquareMovement>().groundCheckRadius /= pMult;
            shapeManager.squareG.GetComponent<SquareMovement>().jumpSpeed /= 2;

            //disable powerup booleans
            big = false;
            pickedUp = false;
        }

        //if triangle is player one
        else if (isTriangle1)
        {
            //multiply player's size, mass, movement speed etc
            shapeManager.triangleG.transform.localScale = new Vector2(pMult, pMult);
            shapeManager.triangleG.GetComponent<Rigidbody2D>().mass *= 3;
            shapeManager.triangleG.GetComponent<TriangleMovement>().speed *= 3;

            //multiply bullet new stats
            bulletPrefab.transform.localScale *= 2f;
            bulletPrefab.GetComponent<BulletShot>().knockbackSpeed *= 1.5f;

            //wait till powerup ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to current stats
            shapeManager.triangleG.transform.localScale = new Vector2(1, 1);
            shapeManager.triangleG.GetComponent<Rigidbody2D>().mass /= 3;
            shapeManager.triangleG.GetComponent<TriangleMovement>().speed /= 3;

            //revert bullet stats
            bulletPrefab.transform.localScale /= 2f;
            bulletPrefab.GetComponent<BulletShot>().knockbackSpeed /= 1.5f;

            //disable powerup bools
            pickedUp = false;
        }

        //if star is player one
        else if (isStar1)
        {
            big = true;

            //multiple player's size, mass, movement speed etc
            shapeManager.starG.transform.localScale = new Vector2(1f, 1f);
            shapeManager.starG.GetComponent<Rigidbody2D>().mass *= 3;
            shapeManager.starG.GetComponent<StarMovement>().speed *= 3;
            starBulletPrefab.transform.localScale *= 2f;
            starBulletPrefab.GetComponent<BulletShot>().knockbackSpeed *= 1.5f;

            //wait till duration ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to current stats
            shapeManager.starG.transform.localScale = new Vector2(.7f, .7f);
            shapeManager.starG.GetComponent<StarMovement>().speed /= 3;
            shapeManager.starG.GetComponent<Rigidbody2D>().mass /= 3;
            starBulletPrefab.transform.localScale /= 2f;
            starBulletPrefab.GetComponent<BulletShot>().knockbackSpeed /= 1.5f;

            //disable powerup booleans
            pickedUp = false;
            big = false;
        }
    }

    //coroutine for size powerup for player two
    IEnumerator LargeBoost2()
    {

        //intermediary to find out which shape player two is
        if (shapeManager.circleG2 != null)
        {
            isCircle2 = spawnPlayers.player2Shape.name == shapeManager.circleG2.name;
        }
        if (shapeManager.squareG2 != null)
        {
            isSquare2 = spawnPlayers.player2Shape.name == shapeManager.squareG2.name;
        }
        if (shapeManager.triangleG2 != null)
        {
            isTriangle2 = spawnPlayers.player2Shape.name == shapeManager.triangleG2.name;
        }
        if (shapeManager.starG2 != null)
        {
            isStar2 = spawnPlayers.player2Shape.name == shapeManager.starG2.name;
        }

        //if circle is player two
        if (isCircle2)
        {
            //multiple player's size, mass, movement speed etc
            shapeManager.circleG2.transform.localScale = new Vector2(pMult, pMult);
            shapeManager.circleG2.GetComponent<Rigidbody2D>().mass *= 3;
            shapeManager.circleG2.GetComponent<Player2Movement>().speed *= 3f;
            shapeManager.circleG2.GetComponent<Player2Movement>().dashForce *= 3f;
            shapeManager.circleG2.GetComponent<Player2Movement>().groundCheckRadius *= pMult;
            shapeManager.circleG2.GetComponent<Player2Movement>().jumpSpeed *= 3;

            //wait till duration ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to current stats
            shapeManager.circleG2.transform.localScale = new Vector2(1f, 1f);
            shapeManager.circleG2.GetComponent<Rigidbody2D>().mass /= 3;
            shapeManager.circleG2.GetComponent<Player2Movement>().speed /= 3f;
            shapeManager.circleG2.GetComponent<Player2Movement>().dashForce /= 3f;
            shapeManager.circleG2.GetComponent<Player2Movement>().groundCheckRadius /= pMult;
            shapeManager.circleG2.GetComponent<Player2Movement>().jumpSpeed /= 3;

            //disable powerup bools
            pickedUp = false;
        }

        //if square is player two
        else if (isSquare2)
        {
            big = true;

            //multiply player's size, mass, movement speed etc
            shapeManager.squareG2.transform.localScale = new Vector2(pMult, pMult);
            shapeManager.squareG2.GetComponent<Rigidbody2D>().mass = 4;
            shapeManager.squareG2.GetComponent<Square2Movement>().speed *= 3;
            shapeManager.squareG2.GetComponent<Square2Movement>().groundCheckRadius *= pMult;
            shapeManager.squareG2.GetComponent<Square2Movement>().jumpSpeed *= 2;

            //wait till powerup ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to normal size, mass and movement speed
            shapeManager.squareG2.transform.localScale = new Vector2(1.1f, 1.1f);
            shapeManager.squareG2.GetComponent<Rigidbody2D>().mass = .6f;
            shapeManager.squareG2.GetComponent<Square2Movement>().speed /= 3;
            shapeManager.squareG2.GetComponent<Square2Movement>().groundCheckRadius /= pMult;
            shapeManager.squareG2.GetComponent<Square2Movement>().jumpSpeed /= 2;

            //disable powerup booleans
            big = false;
            pickedUp = false;
        }

        //if triangle is player two
        else if (isTriangle2)
        {
            //multiply player's size, mass, movement speed etc
            shapeManager.triangleG2.transform.localScale = new Vector2(pMult, pMult);
            shapeManager.triangleG2.GetComponent<Rigidbody2D>().mass *= 3;

            //multiply bullet new stats
            bulletPrefab.transform.localScale *= 2f;
            bulletPrefab.GetComponent<BulletShot>().knockbackSpeed *= 1.5f;

            //wait till powerup ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to current stats
            shapeManager.triangleG2.transform.localScale = new Vector2(1, 1);
            shapeManager.triangleG2.GetComponent<Rigidbody2D>().mass /= 3;

            //revert bullet stats
            bulletPrefab.transform.localScale /= 2f;
            bulletPrefab.GetComponent<BulletShot>().knockbackSpeed /= 1.5f;

            //disable powerup bools
            pickedUp = false;
        }

        //if star is player two
        else if (isStar2)
        {
            big = true;

            //multiple player's size, mass, movement speed etc
            shapeManager.starG2.transform.localScale = new Vector2(1f, 1f);
            shapeManager.starG2.GetComponent<Rigidbody2D>().mass *= 3;
            shapeManager.starG2.GetComponent<Star2Movement>().speed *= 3;
            starBulletPrefab2.transform.localScale *= 2f;
            starBulletPrefab2.GetComponent<BulletShot>().knockbackSpeed *= 1.5f;

            //wait till duration ends
            yield return new WaitForSeconds(powerupTime);

            //revert back to current stats
            shapeManager.starG2.transform.localScale = new Vector2(.7f, .7f);
            shapeManager.starG2.GetComponent<Star2Movement>().speed /= 3;
            shapeManager.starG2.GetComponent<Rigidbody2D>().mass /= 3;
            starBulletPrefab2.transform.localScale /= 2f;
            starBulletPrefab2.GetComponent<BulletShot>().knockbackSpeed /= 1.5f;

            //disable powerup booleans
            pickedUp = false;
            big = false;
        }
    }
}
