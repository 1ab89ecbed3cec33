/*
 * Tests driving whole maps frame by frame: each test loads or starts a fight on a map, steps
 * frames with keys held, moves players or places powerups directly, and then checks names,
 * positions, speeds and texts. Counts of 50 and 150 steps line up with one and three seconds at
 * World.FrameTime of 0.02 s. Objects copied by Instantiate carry "(Clone)" in their names, and
 * World.Objects lists only active objects, so a picked-up or hidden object drops out of those
 * searches.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests : Play
{
    static TextMeshProUGUI Countdown => Find("Countdown").GetComponent<TextMeshProUGUI>();

    [Fact]
    public void EachPlayersCircleSpawnsAtItsPointWithTheChosenSkinsOnThePrefabs()
    {
        Run("click LeftButton2", "click RedButton");
        Load("SpaceMap");

        Assert.Equal("Circle(Clone)", One.name);
        // Compared to two decimal places, so a spawn only needs to land near its point, not
        // exactly on it.
        Assert.Equal(Find("SpawnPoint").transform.position.x, One.transform.position.x, 2);
        Assert.Equal(Find("SpawnPoint2").transform.position.x, Two.transform.position.x, 2);
        var shapes = Find("ShapeManager").GetComponent<ShapeManager>();
        Assert.Equal("Square1", shapes.square.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.red, shapes.square.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.red, One.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TheCountdownHoldsThePlayersUntilFight()
    {
        Load("PoisonMap");
        Vector3 start = One.transform.position;
        Assert.Equal("3", Countdown.text);
        Run("50 D");
        Assert.Equal("2", Countdown.text);
        Run("50 D");
        Assert.Equal("1", Countdown.text);
        // After 149 of the 150 countdown steps the player has not moved, even with D held.
        Run("49 D");
        Assert.Equal(start, One.transform.position);
        Run("1 D");
        Assert.Equal("Fight!", Countdown.text);
        // The default font size of 36, plus 15.
        Assert.Equal(36 + 15, Countdown.fontSize);
        Run("5 D");
        Assert.True(Body(One).velocity.x > 0);
        Run("45");
        // Find returns null here because the countdown object has gone 50 steps after "Fight!".
        Assert.Null(Find("Countdown"));
    }

    [Fact]
    public void APowerupAppearsInsideTheBoxThreeSecondsAfterTheCountdownAndAfterEachPickup()
    {
        Fight();
        Run("149");
        Assert.DoesNotContain(World.Objects, o => o.name.EndsWith("Powerup(Clone)"));
        Run("1");
        var powerup = World.Objects.Single(o => o.name.EndsWith("Powerup(Clone)"));
        var box = Find("PowerupSpawn").GetComponent<BoxCollider2D>();
        // The spawn box is taken as centred on x 0 and y -1.9, so the powerup must land within
        // half the box size of that centre.
        Assert.InRange(powerup.transform.position.x, -box.size.x / 2, box.size.x / 2);
        Assert.InRange(powerup.transform.position.y, -1.9f - box.size.y / 2, -1.9f + box.size.y / 2);

        // Putting the player on the powerup starts a trigger overlap, which is reported on the
        // next step's physics pass.
        One.transform.position = powerup.transform.position;
        Run("1");
        Assert.False(powerup.activeInHierarchy);
        Run("150");
        // Single passes only because the collected powerup is inactive and so missing from
        // World.Objects.
        Assert.Single(World.Objects, o => o.name.EndsWith("Powerup(Clone)"));
    }

    [Fact]
    public void ASpeedPowerupBoostsTheCurrentShapeForFourSeconds()
    {
        Fight();
        // Made at the player's position, so the pickup is touched on the very next step.
        var pickup = Object.Instantiate(Find("GameManager").GetComponent<GameManager>().powerups[0], One.transform.position, Quaternion.identity);
        Run("1");

        Assert.False(pickup.activeInHierarchy);
        Assert.Single(All("PowerupEffect(Clone)"));
        // 250 times 1.25 gives 312.5 while the effect lasts; 199 plus 1 steps make the four
        // seconds.
        Assert.Equal(250 * 1.25f, One.GetComponent<PlayerMovement>().speed);
        Run("199");
        Assert.Equal(250 * 1.25f, One.GetComponent<PlayerMovement>().speed);
        Run("1");
        Assert.Equal(250, One.GetComponent<PlayerMovement>().speed);
    }

    [Fact]
    public void AGrowPowerupEnlargesEachPlayersSquareAndRestoresItsValues()
    {
        Fight();
        Run("Alpha2", "Alpha8", "1");
        var (square, squareOne) = (Two, One);
        // Beyond the box where new powerups spawn, so that only these pickups count.
        square.transform.position = new Vector3(8.5f, -1.95f, 0);
        squareOne.transform.position = new Vector3(-8.5f, -1.95f, 0);
        var powerups = Find("GameManager").GetComponent<GameManager>().powerups;
        Object.Instantiate(powerups[1], square.transform.position, Quaternion.identity);
        Object.Instantiate(powerups[1], squareOne.transform.position, Quaternion.identity);
        Run("1");
        // No step runs before the asserts below, so this speed pickup on squareOne is only
        // collected at the next Run.
        Object.Instantiate(powerups[0], squareOne.transform.position, Quaternion.identity);

        Assert.Equal(1.5f, square.transform.localScale.x, 3);
        Assert.Equal(750, square.GetComponent<Square2Movement>().speed);
        Object.Instantiate(powerups[0], square.transform.position, Quaternion.identity);
        Run("1");
        // The grown square's 750 times 1.5 gives 1125.
        Assert.Equal(750 * 1.5f, square.GetComponent<Square2Movement>().speed);
        Run("199");
        Assert.Equal(1.1f, square.transform.localScale.x, 3);
        Run("1");
        Assert.Equal(250, square.GetComponent<Square2Movement>().speed);
        // Both squares are back at 250 once the speed effect has ended.
        Assert.Equal(250, squareOne.GetComponent<SquareMovement>().speed);
    }

    [Fact]
    public void OnSpaceMapTrianglesAndStarsKeepAThirdAndAHalfOfTheirDrag()
    {
        Fight("SpaceMap");
        Run("Alpha3", "Alpha0", "10");
        Assert.Equal(1 / 3f, Body(One).drag, 3);
        Assert.Equal(0.5f, Body(Two).drag, 3);
    }

    [Fact]
    public void ShapesSwitchInPlaceKeepingVelocityAtMostOnceInTwoSeconds()
    {
        Fight();
        Body(One).velocity = new Vector2(3, 0);
        Vector3 at = One.transform.position;
        Run("Alpha2", "1");

        Assert.Equal("Square(Clone)", One.name);
        // One step at velocity 3 moves about 0.06, so a switch made in place stays within 0.2 of
        // the old x.
        Assert.InRange(One.transform.position.x, at.x, at.x + 0.2f);
        Assert.True(Body(One).velocity.x > 2);
        // The Alpha3 switch is ignored because it comes only one step after the last switch.
        Run("Alpha3", "1");
        Assert.Equal("Square(Clone)", One.name);
        // 1 plus 1 plus 97 plus 1 steps after the first switch make 100 steps, the two seconds
        // after which a switch is allowed again.
        Run("97", "Alpha3", "1");
        Assert.Equal("Triangle(Clone)", One.name);

        Run("Keypad4", "1");
        Assert.Equal("Star2(Clone)", Two.name);
        Run("Alpha9", "1");
        Assert.Equal("Star2(Clone)", Two.name);
    }

    [Fact]
    public void APlayerWhoFallsInTheDeathBlockLosesToTheOtherAndANewMapLoads()
    {
        Fight();
        // A y of -9 puts the player in the death block.
        One.transform.position = new Vector3(0, -9, 0);
        Run("1");

        var gameOver = Find("GameOver").GetComponent<TextMeshProUGUI>();
        Assert.Equal("Bob Wins!", gameOver.text);
        Assert.Null(One);
        Assert.Single(All("DeathEffect(Clone)"));
        Assert.Equal("shake", Find("Main Camera").GetComponent<Animator>().trigger);
        Run("149");
        Assert.NotNull(Find("GameOver"));
        Run("1");
        Assert.Null(Find("GameOver"));
        Assert.Equal("Circle(Clone)", One.name);
    }

    [Fact]
    public void WhenPlayerTwoFallsPlayerOneWins()
    {
        Fight();
        Two.transform.position = new Vector3(0, -9, 0);
        Run("1");

        Assert.Equal("Ann Wins!", Find("GameOver").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void SpaceMapDropsAFasterAndSpinningMeteorEveryThreeSecondsThatKnocksPlayers()
    {
        Load("SpaceMap");
        Run("149");
        Assert.Empty(All("Meteor(Clone)"));
        Run("1");
        var meteor = All("Meteor(Clone)").Single();
        Run("1");
        float speed = meteor.GetComponent<CometCrash>().speed;
        Vector3 at = meteor.transform.position;
        Assert.InRange(speed, 20, 31);
        Run("5");
        Assert.True(meteor.transform.position.y < at.y);
        // Covering more ground than five steps at the first speed would, shows that the meteor
        // speeds up as it falls.
        Assert.True((meteor.transform.position - at).magnitude > 5 * speed * 0.02f);
        Assert.True(meteor.GetComponent<CometCrash>().speed > speed);
        Assert.NotEqual(Vector3.up, meteor.transform.up);
        Run("144");
        // Compared with == rather than Assert.Null, so a destroyed meteor counts as null while the
        // test still holds its reference.
        Assert.True(meteor == null);
        Assert.Single(All("Meteor(Clone)"));

        Run("1");
        // Half a unit to the right of the meteor, so a knock shows as a positive x velocity.
        Two.transform.position = All("Meteor(Clone)")[0].transform.position + new Vector3(0.5f, 0, 0);
        Run("2");
        Assert.True(Body(Two).velocity.x > 1);
    }

    [Fact]
    public void LaserMapSwitchesEachLaserOffAndOnAfterRandomWaitsAndLasersKnockPlayers()
    {
        Load("LaserMap");
        var lasers = All("Laser");
        var laser = lasers[0];
        int frames = 0;
        // Counts steps until the first laser turns off; at 50 steps a second that is five to ten
        // seconds.
        for (; laser.activeInHierarchy; frames++)
        {
            Run("1");
        }
        Assert.InRange(frames, 5 * 50, 10 * 50);
        // The laser stays off for one step fewer than the count above and is on again at the next
        // step.
        Run((frames - 1).ToString());
        Assert.False(laser.activeInHierarchy);
        Run("1");
        Assert.True(laser.activeInHierarchy);
        for (int i = 0; i < 3000; i++)
        {
            Run("1");
            // In every one of these 3000 steps, no more than one laser is off.
            Assert.True(lasers.Count(l => !l.activeInHierarchy) <= 1);
        }

        Run("100");
        Two.transform.position = laser.transform.position + new Vector3(0.5f, 0, 0);
        Run("2");
        Assert.True(Body(Two).velocity.x > 1);
    }
}
