/*
 * Puts player one onto each obstacle of a fought map and checks the velocity, position or rotation
 * that follows. Touch runs the shared steps: it starts the fight, places the player, clears its
 * velocity and runs two frames. The building test reads screen-to-world placement: a 120-pixel
 * mouse move from 400 to 520 moves the platform 2 units, and 100 gives -5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObstacleTests : Play
{
    /// <summary>
    /// Player one put onto the named object, and its velocity two frames later.
    /// </summary>
    static Vector2 Touch(string name, float dx = 0)
    {
        // The velocity is zeroed before the two frames, so whatever it holds afterwards came from
        // the obstacle.
        Fight();
        One.transform.position = Find(name).transform.position + new Vector3(dx, 0, 0);
        Body(One).velocity = Vector2.zero;
        Run("2");
        return Body(One).velocity;
    }

    [Fact]
    public void TheBouncerPushesAPlayerAlongItsUpAxis() => Assert.True(Touch("Bouncer").y > 5);

    /// <summary>
    /// The 0.5 offset puts the player right of the circle's centre, so a push away from the centre
    /// has positive x.
    /// </summary>
    [Fact]
    public void TheBouncyCircleKnocksAPlayerAwayFromItsCentre() => Assert.True(Touch("BouncyCircle", 0.5f).x > 1);

    [Fact]
    public void TheSpinPlatformTurnsAboutItsPointAndKnocksAPlayerDown()
    {
        Assert.True(Touch("SpinPlatform").y < -1.5f);

        var platform = Find("SpinPlatform").transform;
        Vector3 spinPoint = Find("SpinPoint").transform.position, before = platform.position;
        Run("50");
        Assert.NotEqual(before, platform.position);
        // The distance to SpinPoint stays the same to three decimals while the position changes,
        // so the platform circles that point.
        Assert.Equal((before - spinPoint).magnitude, (platform.position - spinPoint).magnitude, 3);
    }

    [Fact]
    public void TheElevatorTravelsBackAndForthBetweenItsTwoPoints()
    {
        Fight();
        var heights = Enumerable.Range(0, 150).Select(_ =>
        {
            Run("1");
            return Find("Elevator").transform.position.y;
        }).ToList();

        Assert.Equal(3, heights.Min(), 3);
        Assert.Equal(7, heights.Max(), 3);
        // The highest and lowest samples are more than 60 frames apart, so the elevator travels
        // between 3 and 7 rather than jumping.
        Assert.True(heights.IndexOf(heights.Max()) - heights.IndexOf(heights.Min()) is > 60 or < -60);
    }

    [Fact]
    public void OnlyPlayerOneOnThePressurePadPushesTheEnemyPlatformLeft()
    {
        Fight();
        Two.transform.position = Find("PressurePad").transform.position;
        Run("2");
        // Player two alone on the pad leaves the enemy platform at rest.
        Assert.Equal(Vector2.zero, Body(Find("EnemyPlatform")).velocity);

        One.transform.position = Find("PressurePad").transform.position;
        Run("2");
        Assert.True(Body(Find("EnemyPlatform")).velocity.x < -5);
    }

    [Fact]
    public void BuildingPlacesPlatformsAtTheMouseTurnedByRUntilFire1()
    {
        Fight();
        Run("mouse 400 300", "click PlatformSmall");
        var small = All("SmallPlatform(Clone)").Single();
        // Mouse (400, 300) places the clone at world (0, 0) with z -10.
        Assert.Equal(new Vector3(0, 0, -10), small.transform.position);

        Run("mouse 520 300", "1", "R");
        Assert.Equal(2, small.transform.position.x, 3);
        // The scene's own SmallPlatform stays at -4; only the clone follows the mouse.
        Assert.Equal(-4, Find("SmallPlatform").transform.position.x);
        Run("click PlatformMedium");
        var medium = All("MediumPlatform(Clone)").Single();
        // An up axis with x of -1 is a quarter turn counterclockwise.
        Assert.Equal(-1, medium.transform.up.x, 3);
        Run("mouse 100 300", "1");
        Assert.Equal(-5, medium.transform.position.x, 3);
        // The small clone stays at 2 while the medium one moves, so a placed platform stops
        // following the mouse.
        Assert.Equal(2, small.transform.position.x, 3);

        Run("LeftControl", "mouse 400 300", "1");
        // After LeftControl the medium platform no longer follows the mouse back to 0.
        Assert.Equal(-5, medium.transform.position.x, 3);
    }

    [Fact]
    public void DashAttackTakesItsPlayersSpeedAsTheDefault()
    {
        Fight();
        Assert.Equal(250, One.GetComponent<DashAttack>().defaultSpeed);
    }
}
