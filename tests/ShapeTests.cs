/*
 * Switches each player between circle, square, triangle and star and checks movement, jumps,
 * dashes, mass changes, smoke and bullets through the bodies' velocities and the clones in the
 * world. Rise and Drop set up and measure jumps: Drop places a shape at a height and zeroes its
 * velocity, and Rise reports the largest upward speed seen over the given frames. A line such as
 * "25 D" runs frames with a key held, and "Alpha2" or "Keypad4" change a player's shape.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShapeTests : Play
{
    /// <summary>
    /// The highest upward speed that the shape reaches over these frames.
    /// </summary>
    static float Rise(GameObject shape, int frames)
    {
        // Starts from the current speed, so Rise(shape, 1) also counts the frame before the loop.
        float most = Body(shape).velocity.y;
        for (int i = 0; i < frames; i++)
        {
            Run("1");
            most = System.Math.Max(most, Body(shape).velocity.y);
        }
        return most;
    }

    static void Drop(GameObject shape, float height)
    {
        // Height is measured from y = -2; z is reset to 0.
        shape.transform.position = new Vector3(shape.transform.position.x, -2 + height, 0);
        Body(shape).velocity = Vector2.zero;
    }

    [Fact]
    public void CircleOneWalksJumpsDashesAndFallsFast()
    {
        Fight();
        Run("25 D");
        Assert.True(Body(One).velocity.x > 1);

        Run("Space");
        Assert.True(Rise(One, 1) > 5);
        Run("40");

        Run("D LeftShift");
        // Dash raises the mass to 2 during the dash, then the mass returns to 0.5 ten frames
        // later.
        Assert.Equal(2, Body(One).mass);
        Run("D");
        Assert.True(Body(One).velocity.x > 6);
        Run("10");
        Assert.Equal(0.5f, Body(One).mass);

        Drop(One, 3);
        Run("10");
        Assert.True(Body(One).velocity.y < -3);
    }

    [Fact]
    public void CirclesJumpOnlyFromTheGroundWithinTwoTenthsOfASecondOfTheKey()
    {
        Fight();
        Drop(One, 3);
        Run("Space");
        // Dropped from 3, Space in the air never gives an upward speed above 1 over 60 frames.
        Assert.True(Rise(One, 60) < 1);

        Drop(One, 0.3f);
        Run("Space");
        // From 0.3 the key is still honoured after landing within the 30 frames, rising faster
        // than 2.
        Assert.True(Rise(One, 30) > 2);

        Drop(Two, 3);
        Run("UpArrow");
        Assert.True(Rise(Two, 60) < 1);
    }

    [Fact]
    public void CircleTwoWalksJumpsAndDashesWithTheArrows()
    {
        Fight();
        Run("25 RightArrow");
        Assert.True(Body(Two).velocity.x > 1);
        Run("UpArrow");
        Assert.True(Rise(Two, 1) > 5);
        Run("40");

        Body(Two).velocity = Vector2.zero;
        Run("LeftArrow RightShift");
        Assert.Equal(2, Body(Two).mass);
        Run("LeftArrow");
        float left = Body(Two).velocity.x;
        Assert.True(left < -6);

        Run("30");
        Body(Two).velocity = Vector2.zero;
        Run("RightArrow RightShift", "RightArrow");
        // A right dash matches the left one's speed to one decimal, so dashes are symmetric.
        Assert.Equal(-left, Body(Two).velocity.x, 1);
    }

    [Fact]
    public void SquareOneWalksJumpsWithSmokeAndSmashMassAndJigglesInTheAir()
    {
        Fight();
        Run("Alpha2", "2");
        // Switching shape makes no smoke; only jumping and landing do.
        Assert.Empty(All("Smoke(Clone)"));
        Run("108");
        var square = One;
        Run("25 D");
        Assert.True(Body(square).velocity.x > 1);

        Run("Space");
        Assert.Single(All("Smoke(Clone)"));
        Assert.True(Rise(square, 1) > 5);
        Run("3");
        // Three frames into the jump the scale has moved from 1.1, the jiggle.
        Assert.NotEqual(1.1f, square.transform.localScale.x);
        Run("46");
        // Mid-air the square's mass is 1000; after landing it is back to 0.75 with a second smoke
        // and scale 1.1.
        Assert.Equal(1000, Body(square).mass);
        Run("25");
        Assert.Equal(2, All("Smoke(Clone)").Length);
        Assert.Equal(0.75f, Body(square).mass);
        Assert.Equal(1.1f, square.transform.localScale.x, 3);
    }

    [Fact]
    public void SquaresPushTheBodyWhoseSmashColliderTheyEnter()
    {
        Fight();
        Run("Alpha2", "Alpha8", "20");
        // Player one starts 1.1 to the left of player two and moves right at 4, so it enters two's
        // smash collider; the second half mirrors this.
        One.transform.position = Two.transform.position - new Vector3(1.1f, 0, 0);
        Body(One).velocity = new Vector2(4, 0);
        Run("2");
        Assert.True(Body(Two).velocity.x > 0.3f);

        Two.transform.position = One.transform.position + new Vector3(3, 0, 0);
        Run("1");
        Body(One).velocity = Vector2.zero;
        Two.transform.position = One.transform.position + new Vector3(1.1f, 0, 0);
        Body(Two).velocity = new Vector2(-4, 0);
        Run("2");
        Assert.True(Body(One).velocity.x < -0.3f);
    }

    [Fact]
    public void SquareTwoWalksAndJumpsWithTheArrows()
    {
        Fight();
        Run("Alpha8", "20");
        Run("25 RightArrow");
        Assert.True(Body(Two).velocity.x > 1);
        Run("UpArrow");
        Assert.True(Rise(Two, 1) > 5);
    }

    [Fact]
    public void TriangleOneThrustsTurnsAndFiresOneBulletPerPressWithRecoil()
    {
        Fight();
        Run("Alpha3", "1");
        var triangle = One;
        Drop(triangle, 2);
        Run("10 W");
        Assert.True(Body(triangle).velocity.y > 1);

        Body(triangle).velocity = Vector2.zero;
        Run("26 A");
        // 26 frames of A turn the triangle to 90 degrees, so its up axis points along -x.
        Assert.Equal(90, Body(triangle).rotation, 1);
        Run("Space");
        Assert.Single(All("Bullet(Clone)"));
        Run("1");
        // The bullet leaves along -x, so recoil drives the triangle right faster than 5.
        Assert.True(Body(triangle).velocity.x > 5);
        Assert.True(All("Bullet(Clone)")[0].transform.position.x < triangle.transform.position.x - 0.8f);
    }

    [Fact]
    public void TriangleTwoThrustsTurnsAndFiresWithTheArrowsAndRightShift()
    {
        Fight();
        Run("Alpha9", "1");
        Drop(Two, 2);
        Run("10 UpArrow");
        Assert.True(Body(Two).velocity.y > 1);
        Run("26 RightArrow");
        Assert.Equal(-90, Body(Two).rotation, 1);
        Run("RightShift");
        Assert.Single(All("Bullet(Clone)"));
    }

    [Fact]
    public void StarOneFloatsWithWasdSpinsAndLeavesAnEffectWhereEachFlyingBulletWasHalfASecondLater()
    {
        Fight();
        Run("Alpha4", "1");
        var star = One;
        float turned = Body(star).rotation;
        Run("Space");
        Assert.True(Body(star).rotation > turned);
        Assert.Equal(5, All("StarBullet(Clone)").Length);
        Run("24");
        // Each star bullet's position is taken 0.2 further along its up axis, where the next frame
        // will place it.
        var flying = All("StarBullet(Clone)").Select(b => b.transform.position + b.transform.up * 0.2f).ToArray();
        Assert.Equal(3, flying.Length);
        Assert.Empty(All("BulletEffect(Clone)"));
        Run("1");
        Assert.Empty(All("StarBullet(Clone)"));
        var effects = All("BulletEffect(Clone)");
        Assert.Equal(3, effects.Length);
        // Each of the three effects sits within 0.01 of exactly one of those positions, one effect
        // per bullet still flying.
        Assert.All(flying, at => Assert.Single(effects, e => (e.transform.position - at).magnitude < 0.01f));

        Drop(star, 5);
        Run("10 W");
        Assert.True(Body(star).velocity.y > 1);
        Run("30 S");
        Assert.True(Body(star).velocity.y < -1);
    }

    [Fact]
    public void StarTwoFloatsWithTheArrowsAndLeavesAnEffectForEachFlyingBullet()
    {
        Fight();
        Run("Alpha0", "1", "RightShift");
        Assert.Equal(5, All("StarBullet2(Clone)").Length);
        Run("24");
        int flying = All("StarBullet2(Clone)").Length;
        Run("1");
        Assert.Equal(flying, All("BulletEffect(Clone)").Length);
        Drop(Two, 5);
        Run("10 UpArrow");
        Assert.True(Body(Two).velocity.y > 1);
    }

    [Fact]
    public void ShotsAreAtLeastHalfASecondApart()
    {
        Fight();
        Run("Alpha3", "Keypad4", "1");
        Drop(One, 3);
        Drop(Two, 5);
        // The second press one frame later adds nothing: still one triangle bullet and five star
        // bullets.
        Run("Space RightShift", "1", "Space RightShift");
        var volley = All("StarBullet2(Clone)");
        Assert.Single(All("Bullet(Clone)"));
        Assert.Equal(5, volley.Length);

        Run("23", "Space RightShift");
        Assert.Equal(2, All("Bullet(Clone)").Length);
        // After 23 more frames both players can fire again, adding one bullet and a new
        // five-bullet volley.
        Assert.Equal(5, All("StarBullet2(Clone)").Except(volley).Count());
    }

    [Fact]
    public void BulletsFlyAlongTheirUpAxisKnockAPlayerAndStopAtTheGround()
    {
        Fight();
        Run("Alpha3", "1");
        // At -90 degrees the up axis points along +x, so the bullet flies right at the players'
        // height.
        Body(One).rotation = -90;
        Run("Space");
        var bullet = All("Bullet(Clone)").Single();
        Run("10");
        Assert.Equal(-2, bullet.transform.position.y, 1);
        Assert.True(bullet.transform.position.x > -1);
        Run("30");
        // The bullet is gone after hitting player two, who is knocked right and leaves one hit
        // effect.
        Assert.False(bullet);
        Assert.True(Body(Two).velocity.x > 1);
        Assert.Single(All("HitEffect(Clone)"));

        Run("25");
        Body(One).rotation = 180;
        Run("Space", "5");
        Assert.Empty(All("Bullet(Clone)"));
        // At 180 degrees the bullet flies downward and is gone within five frames, leaving a
        // second hit effect at the ground.
        Assert.Equal(2, All("HitEffect(Clone)").Length);
    }
}
