/*
 * Does the Unity editor's part: makes the prefab assets and registers how each scene is built,
 * with the names, tags, layers and inspector values that the scripts expect. The art is blank,
 * named placeholder sprites. This is the one place where the game's objects are made and wired.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The three map scene names, in this order; Setup registers a builder for each, and both the
    /// prefab GameManager and the GameManager built in each map are given this same array.
    /// </summary>
    public static readonly string[] Maps = { "PoisonMap", "SpaceMap", "LaserMap" };
    /// <summary>
    /// The layer that only the Ground object of each map is put on; Feet turns it into the ground
    /// mask 1 &lt;&lt; 8 = 256, so a ground check built from that mask matches nothing on other
    /// layers.
    /// </summary>
    const int GroundLayer = 8;

    /// <summary>
    /// Assets that Setup makes once and that every scene built later shares; the scene builders
    /// read these fields, so Setup must run before any scene is loaded.
    /// </summary>
    static GameObject gameManagerPrefab, shapeManagerPrefab, meteor, deathEffect;
    /// <summary>
    /// shapes holds the eight player prefabs, with indexes 0 to 3 as player one's circle, square,
    /// triangle and star and 4 to 7 as player two's in the same order; holders are the eight
    /// SelectedSkin prefabs; powerups is the speed pickup, then the grow pickup.
    /// </summary>
    static GameObject[] shapes, holders, powerups;
    /// <summary>
    /// One list per shape, in the order circle, square, triangle, star, each with three placeholder
    /// sprites named by shape and index, such as Square0 to Square2.
    /// </summary>
    static List<Sprite>[] skins;

    /// <summary>
    /// The order is needed: skins must exist before Shape reads them, powerups before MakeShapes
    /// hands them to each Powerup, and shapes before Wire copies them; Menu and Map are only handed
    /// to World.Register here.
    /// </summary>
    public static void Setup()
    {
        skins = new[] { "Circle", "Square", "Triangle", "Star" }
            .Select(shape => Enumerable.Range(0, 3).Select(i => new Sprite(shape + i)).ToList()).ToArray();
        // Eight holders numbered 1 to 8, one for each preview slot, matching the selectedSkin1 to
        // selectedSkin8 fields that Menu fills.
        holders = Enumerable.Range(1, 8).Select(i => World.Prefab("SelectedSkin" + i)).ToArray();
        foreach (var holder in holders)
        {
            holder.AddComponent<SpriteRenderer>();
        }
        deathEffect = World.Prefab("DeathEffect");
        // Index 0 must be the speed pickup and index 1 the grow pickup, because MakeShapes reads
        // them at those positions.
        powerups = new[] { Pickup("SpeedPowerup"), Pickup("GrowPowerup") };
        meteor = World.Prefab("Meteor");
        meteor.AddComponent<CometCrash>();
        meteor.AddComponent<SpinMeteor>();
        // A trigger box, so the meteor overlaps other colliders instead of blocking them.
        Box(meteor, 1, 1, true);
        MakeShapes();

        gameManagerPrefab = World.Prefab("GameManager");
        // The prefab GameManager gets only the map list; the GameManager built in each map gets
        // this prefab as its gameManagerPrefab.
        gameManagerPrefab.AddComponent<GameManager>().maps = Maps;
        shapeManagerPrefab = World.Prefab("ShapeManager");
        // The prefab ShapeManager is wired with all eight shapes; Menu hands it to the
        // SkinManager.
        Wire(shapeManagerPrefab.AddComponent<ShapeManager>());

        World.Register("Menu", Menu);
        foreach (string map in Maps)
        {
            // A foreach variable is new on each pass in C#, so each lambda keeps its own map name
            // and builds that map.
            World.Register(map, () => Map(map));
        }
    }

    /// <summary>
    /// Builds four shape prefabs for each player and gives each one a Powerup plus the movement
    /// script for its kind; player one's and player two's scripts are different classes, chosen by
    /// the one flag.
    /// </summary>
    static void MakeShapes()
    {
        GameObject hitEffect = World.Prefab("HitEffect"), bulletEffect = World.Prefab("BulletEffect");
        GameObject powerupEffect = World.Prefab("PowerupEffect"), smoke = World.Prefab("Smoke");
        // Three bullet prefabs share one hit effect: Bullet goes to the triangle and to every
        // Powerup, and the star gets starBullet for player one or starBullet2 for player two.
        GameObject bullet = Bullet("Bullet", hitEffect), starBullet = Bullet("StarBullet", hitEffect), starBullet2 = Bullet("StarBullet2", hitEffect);
        shapes = new GameObject[8];
        for (int player = 0; player < 2; player++)
        {
            bool one = player == 0;
            // Player one's names have no suffix and use the tag Player; player two's names end in
            // 2 and use Player2, for example Square2.
            string suffix = one ? "" : "2", tag = one ? "Player" : "Player2";
            // The arguments are name, tag, scale and skin list index; the square is scaled 1.1 and
            // the star 0.7, and the circle and triangle stay at 1.
            var made = new[] { Shape("Circle" + suffix, tag, 1, 0), Shape("Square" + suffix, tag, 1.1f, 1), Shape("Triangle" + suffix, tag, 1, 2), Shape("Star" + suffix, tag, 0.7f, 3) };
            // player * 4 places player one's shapes at index 0 and player two's at index 4.
            made.CopyTo(shapes, player * 4);
            foreach (var shape in made)
            {
                var powerup = shape.AddComponent<Powerup>();
                powerup.speedPowerup = powerups[0];
                powerup.largePowerup = powerups[1];
                powerup.powerupEffect = powerupEffect;
                powerup.bulletPrefab = bullet;
                powerup.starBulletPrefab = starBullet;
                powerup.starBulletPrefab2 = starBullet2;
            }

            var (circle, square, triangle, star) = (made[0], made[1], made[2], made[3]);
            // The cast gives both branches one type, so Feet can fill either class by field name.
            var walk = one ? (Component)circle.AddComponent<PlayerMovement>() : circle.AddComponent<Player2Movement>();
            Feet(walk, ("speed", 250f), ("jumpSpeed", 175f), ("fallMultiplier", 2.5f), ("dashForce", 800f));
            if (one)
            {
                // Only player one's circle gets a DashAttack, which points at that circle's body
                // and its PlayerMovement.
                var dash = circle.AddComponent<DashAttack>();
                dash.rb = circle.GetComponent<Rigidbody2D>();
                dash.playerMovement = (PlayerMovement)walk;
            }

            // Powerup restores the square to speed 250, mass 0.6 and scale 1.1.
            square.GetComponent<Rigidbody2D>().mass = 0.6f;
            // The jump speed of 260 is set against the circle's 175.
            var jump = one ? (Component)square.AddComponent<SquareMovement>() : square.AddComponent<Square2Movement>();
            // The smash point is half a unit below the square's centre, on the bottom edge of its
            // unit box.
            Feet(jump, ("speed", 250f), ("jumpSpeed", 260f), ("smashExplosion", smoke), ("smashPoint", Make("SmashPoint", 0, -0.5f, square).transform));

            var fly = one ? (Component)triangle.AddComponent<TriangleMovement>() : triangle.AddComponent<Triangle2Movement>();
            // The triangle's fire point is 0.8 units above its centre.
            Set(fly, ("rb", triangle.GetComponent<Rigidbody2D>()), ("speed", 5f), ("rot", 180f), ("bulletPrefab", bullet),
                ("firePoint", Make("FirePoint", 0, 0.8f, triangle).transform));

            var spin = one ? (Component)star.AddComponent<StarMovement>() : star.AddComponent<Star2Movement>();
            var firePoints = Enumerable.Range(0, 5).Select(i => Make("FirePoint" + i, 0, 0, star).transform).ToArray();
            for (int i = 0; i < firePoints.Length; i++)
            {
                // Each point is turned 72 degrees past the previous one, which spreads the five
                // points evenly over 360 degrees. rotation is set first so that up points along
                // that turn, and up then places the point one unit out; for example, i = 1 gives
                // about (-0.95, 0.31).
                firePoints[i].rotation = Quaternion.Euler(0, 0, 72 * i);
                firePoints[i].localPosition = firePoints[i].up;
            }
            Set(spin, ("rotationSpeed", 90f), ("starBullet", one ? starBullet : starBullet2), ("bulletEffect", bulletEffect), ("firePoints", firePoints));
            // Only player two's star script has its rb set here.
            if (!one)
            {
                Set(spin, ("rb", star.GetComponent<Rigidbody2D>()));
            }
        }
    }

    /// <summary>
    /// Builds the menu scene. The names given here are what the click and type commands look up, so
    /// renaming an object changes which command reaches it.
    /// </summary>
    static void Menu()
    {
        var skinManager = Make("SkinManager").AddComponent<SkinManager>();
        skinManager.shapeManager = shapeManagerPrefab.GetComponent<ShapeManager>();
        skinManager.gameManager = gameManagerPrefab.GetComponent<GameManager>();
        (skinManager.skins1, skinManager.skins2, skinManager.skins3, skinManager.skins4) = (skins[0], skins[1], skins[2], skins[3]);
        for (int i = 1; i <= 8; i++)
        {
            var preview = Make("Preview" + i).AddComponent<Image>();
            // (i - 1) % 4 maps previews 1 to 4, and again 5 to 8, onto circle, square, triangle
            // and star, each showing its first skin; for example, Preview6 shows Square0.
            preview.sprite = skins[(i - 1) % 4][0];
            // The field names are built from i, so SkinManager must have public fields sr1 to sr8
            // and selectedSkin1 to selectedSkin8.
            Set(skinManager, ("sr" + i, preview), ("selectedSkin" + i, holders[i - 1]));
        }
        skinManager.namePanel = Make("NamePanel");
        skinManager.p1Field = Make("P1Name", 0, 0, skinManager.namePanel).AddComponent<TMP_InputField>();
        skinManager.p2Field = Make("P2Name", 0, 0, skinManager.namePanel).AddComponent<TMP_InputField>();
        skinManager.nameErrorText = Make("NameError", 0, 0, skinManager.namePanel).AddComponent<TextMeshProUGUI>();
        skinManager.nameErrorText.text = "The two names must differ";
        // The text is set first and the object is then hidden, so it appears only when something
        // activates it.
        skinManager.nameErrorText.gameObject.SetActive(false);

        var colorManager = Make("ColorManager").AddComponent<ColorManager>();
        colorManager.image = Make("ColorPreview1").AddComponent<Image>();
        colorManager.image2 = Make("ColorPreview2").AddComponent<Image>();
        colorManager.orangeImage = Make("OrangeImage").AddComponent<Image>();
        colorManager.orangeImage.color = new Color(1, 0.5f, 0);

        Make("StartGame").AddComponent<StartGame>();
        Make("NetworkManager").AddComponent<NetworkManager>();
        var networkManagerUI = Make("NetworkManagerUI").AddComponent<NetworkManagerUI>();
        networkManagerUI.serverButton = Make("Server").AddComponent<Button>();
        networkManagerUI.hostButton = Make("Host").AddComponent<Button>();
        networkManagerUI.clientButton = Make("Client").AddComponent<Button>();
    }

    /// <summary>
    /// Builds the parts that every map shares, then adds the extras for the named map. Tags matter
    /// here: Camera.main finds the camera by the tag MainCamera.
    /// </summary>
    static void Map(string name)
    {
        var mainCamera = Make("Main Camera", 0, 0, null, "MainCamera");
        mainCamera.transform.localPosition = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Animator>();
        // The ground is a solid box 20 wide with its top at y -2.5 (centre -3 plus half of a
        // height of 1), and it is the only object put on GroundLayer.
        Box(Make("Ground", 0, -3), 20, 1).gameObject.layer = GroundLayer;
        var countdown = Make("Countdown", 0, 3).AddComponent<TextMeshProUGUI>();
        countdown.gameObject.AddComponent<Animator>();
        var gameOver = Make("GameOver", 0, 2).AddComponent<TextMeshProUGUI>();
        gameOver.gameObject.AddComponent<Animator>();
        // Game-over text is built and then hidden.
        gameOver.gameObject.SetActive(false);

        // The two spawn points sit at x -3 and 3 and are tagged so they can be found by tag.
        Make("SpawnPoint", -3, 0, null, "SpawnPoint");
        Make("SpawnPoint2", 3, 0, null, "SpawnPoint2");
        var spawnPlayers = Make("SpawnPlayers").AddComponent<SpawnPlayers>();
        // Each player starts as their circle, shapes[0] for player one and shapes[4] for player
        // two.
        spawnPlayers.playerPref = shapes[0];
        spawnPlayers.playerPref2 = shapes[4];
        // The map's own ShapeManager is tagged and wired like the prefab, and it is also given the
        // spawner.
        var shapeManager = Make("ShapeManager", 0, 0, null, "ShapeManager").AddComponent<ShapeManager>();
        Wire(shapeManager);
        shapeManager.spawnPlayers = spawnPlayers;

        var gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.maps = Maps;
        gameManager.gameManagerPrefab = gameManagerPrefab;
        gameManager.countdownText = countdown;
        gameManager.mainCamera = mainCamera;
        gameManager.powerups = powerups;
        // A trigger strip 12 wide and 0.5 tall; its centre at y -1.9 puts its bottom at -2.15,
        // just above the ground's top at -2.5.
        gameManager.powerupSpawn = Box(Make("PowerupSpawn", 0, -1.9f), 12, 0.5f, true).gameObject;

        // A trigger 60 wide (x -30 to 30) centred at y -10, well below the ground; it gets the
        // game-over text, the death effect and the spawner.
        var deathBlock = Box(Make("DeathBlock", 0, -10), 60, 2, true).gameObject.AddComponent<DeathBlock>();
        deathBlock.gameOverText = gameOver;
        deathBlock.deathEffect = deathEffect;
        deathBlock.spawnPlayers = spawnPlayers;
        Make("ColorLoader").AddComponent<ColorLoader>();

        // Each map name adds its own parts; a name that is not one of these three gets only the
        // shared parts.
        if (name == "PoisonMap")
        {
            Obstacles();
        }
        if (name == "SpaceMap")
        {
            // Only SpaceMap gives the GameManager a meteor prefab.
            gameManager.meteor = meteor;
        }
        if (name == "LaserMap")
        {
            // Two laser triggers, 0.3 wide and 3 tall, at x -6 and 6. Both are named and tagged
            // Laser, so a lookup by that name or tag returns whichever comes first.
            Box(Make("Laser", -6, 4, null, "Laser"), 0.3f, 3, true).gameObject.AddComponent<LaserKnock>();
            Box(Make("Laser", 6, 4, null, "Laser"), 0.3f, 3, true).gameObject.AddComponent<LaserKnock>();
        }
    }

    /// <summary>
    /// PoisonMap's obstacles, up and away from where the players spawn.
    /// </summary>
    static void Obstacles()
    {
        // The bouncer and the bouncy circle are triggers, and the bouncer's force is 12500.
        Box(Make("Bouncer", -8, 4), 1, 0.5f, true).gameObject.AddComponent<Bouncer>().bounceForce = 12500;
        Box(Make("BouncyCircle", -5, 4), 1, 1, true).gameObject.AddComponent<BouncyCircle>();
        var spinPlatform = Box(Make("SpinPlatform", -2, 5), 2, 0.3f, true).gameObject.AddComponent<SpinPlatform>();
        // The spin point at x -1 is the right end of the platform, which is 2 wide and centred at
        // -2.
        spinPlatform.spinPoint = Make("SpinPoint", -1, 5).transform;

        var elevator = Box(Make("Elevator", 2, 3), 2, 0.3f).gameObject.AddComponent<ElevatorMovement>();
        elevator.firstPos = Make("ElevatorFirst", 2, 3).transform;
        elevator.secondPos = Make("ElevatorSecond", 2, 7).transform;
        // The elevator gets three marks at x 2: y 3, y 7 and y 5, which lies midway between the
        // other two.
        elevator.startPos = Make("ElevatorStart", 2, 5).transform;

        var enemyPlatform = Box(Make("EnemyPlatform", 8, 6), 2, 0.3f).gameObject;
        var enemyBody = enemyPlatform.AddComponent<Rigidbody2D>();
        // With no gravity and a drag of 1, this platform falls under nothing and slows when it is
        // pushed; the pressure pad gets its transform.
        enemyBody.gravityScale = 0;
        enemyBody.drag = 1;
        Box(Make("PressurePad", 8, 4), 1, 0.2f, true).gameObject.AddComponent<PressurePad>().enemy = enemyPlatform.transform;

        // BuildManager gets the small and the medium platform, both solid, as its objects.
        Make("BuildManager").AddComponent<BuildManager>().objects = new[]
        {
            Box(Make("SmallPlatform", -4, 8), 1, 0.3f).gameObject, Box(Make("MediumPlatform", 4, 8), 2, 0.3f).gameObject
        };
    }

    /// <summary>
    /// MakeShapes must have run first; the shapes are copied in their fixed order, 0 to 3 to player
    /// one's fields and 4 to 7 to player two's.
    /// </summary>
    static void Wire(ShapeManager shapeManager)
    {
        (shapeManager.circle, shapeManager.square, shapeManager.triangle, shapeManager.star) = (shapes[0], shapes[1], shapes[2], shapes[3]);
        (shapeManager.circle2, shapeManager.square2, shapeManager.triangle2, shapeManager.star2) = (shapes[4], shapes[5], shapes[6], shapes[7]);
    }

    /// <summary>
    /// Every shape gets the same body (mass 0.5, drag 1) and a solid unit box; skin chooses the
    /// list in skins, and the shape shows that list's first sprite.
    /// </summary>
    static GameObject Shape(string name, string tag, float scale, int skin)
    {
        var shape = World.Prefab(name);
        shape.tag = tag;
        shape.transform.localScale = new Vector3(scale, scale, 1);
        var body = shape.AddComponent<Rigidbody2D>();
        body.mass = 0.5f;
        body.drag = 1;
        Box(shape, 1, 1);
        shape.AddComponent<SpriteRenderer>().sprite = skins[skin][0];
        // A square that runs into one of these pushes this shape away from it.
        Box(Make("SmashCollider", -0.55f, 0, shape, "SmashCollider"), 0.1f, 0.8f, true);
        // The left collider is at -0.55 and the right one at 0.55, each just outside the unit
        // box's edge at 0.5.
        Box(Make("SmashColliderRight", 0.55f, 0, shape, "SmashColliderRight"), 0.1f, 0.8f, true);
        return shape;
    }

    /// <summary>
    /// The body and ground check that a walking or jumping shape's script reads.
    /// </summary>
    static void Feet(Component script, params (string field, object value)[] values)
    {
        // Every walking script gets its own Rigidbody2D, a GroundCheck child half a unit below the
        // centre, the mask for GroundLayer only (256) and a radius of 0.1.
        Set(script, ("rb", script.GetComponent<Rigidbody2D>()), ("groundCheck", Make("GroundCheck", 0, -0.5f, script.gameObject).transform),
            ("groundMask", (LayerMask)(1 << GroundLayer)), ("groundCheckRadius", 0.1f));
        // These values are set after the shared fields, so a value given here for one of those
        // fields replaces it.
        Set(script, values);
    }

    static GameObject Bullet(string name, GameObject hitEffect)
    {
        var bullet = World.Prefab(name);
        var bulletShot = bullet.AddComponent<BulletShot>();
        bulletShot.bulletEffect = hitEffect;
        // Every bullet prefab moves at a speed of 10.
        bulletShot.bulletSpeed = 10;
        bullet.AddComponent<SpriteRenderer>();
        Box(bullet, 1, 1, true);
        return bullet;
    }

    static GameObject Pickup(string name)
    {
        var pickup = World.Prefab(name);
        // Each pickup is tagged with its own name, SpeedPowerup or GrowPowerup.
        pickup.tag = name;
        pickup.AddComponent<SpriteRenderer>();
        Box(pickup, 0.5f, 0.5f, true);
        return pickup;
    }

    /// <summary>
    /// Makes a scene object, or part of a prefab when the parent is a prefab, at local x and y; the
    /// tag defaults to Untagged.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name, parent) { tag = tag };
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static BoxCollider2D Box(GameObject owner, float width, float height, bool trigger = false)
    {
        // The box is centred on its owner; trigger chooses between an overlapping trigger and a
        // solid collider.
        var box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Fills in a script's fields by name, as the inspector does.
    /// </summary>
    static void Set(Component script, params (string field, object value)[] values)
    {
        foreach (var (field, value) in values)
        {
            // GetField with no binding flags finds only public fields; an unknown name gives null
            // and SetValue then throws NullReferenceException, and a value of the wrong type
            // throws ArgumentException.
            script.GetType().GetField(field).SetValue(script, value);
        }
    }
}
