/*
 * Builds each scene in code. Start hands Build and the three-scene build list to Engine, which
 * calls Build for every scene it loads. "DemonForest" gets only a restart handler. Every other
 * scene gets the same course: ground, ladder, ammo prefab, player, enemy, sign, lose and win
 * triggers, camera, background, timer and stats. The static fields hold the objects of the last
 * build, for Program.cs and the tests to reach. Box makes each object that needs a collider.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The scenes, built in code with the scripts of src/ as the Unity scenes would hold them.
public static class Level
{
    /// <summary>
    /// Layer numbers, not masks; each mask below is made as 1 &lt;&lt; layer, so ground's is 1
    /// &lt;&lt; 8 = 256 and the ladder's is 512.
    /// </summary>
    public const int GroundLayer = 8, LadderLayer = 9;

    public static GameObject player, ammo, enemy, sign, camera, background, stats;
    public static GameOverHandler restart;

    public static void Start(string first)
    {
        // first must be one of the three names, because Engine.Start looks up its index in this
        // list.
        Engine.Start(Build, first, "Level1", "Level2", "DemonForest");
    }

    static void Build(Scene scene)
    {
        // The game-over scene holds only the handler, so Program.cs can reach restart only while
        // this scene is active.
        if (scene.name == "DemonForest")
        {
            restart = new GameObject("Restart").AddComponent<GameOverHandler>();
            return;
        }
        // Box centres each piece on x, so the four pieces span -12..6, 7.2..10, 11.2..20 and
        // 21..40, leaving gaps at 6..7.2, 10..11.2 and 20..21. Each top is at y 0.
        Box("Ground", -3, -0.5f, 18, 1, layer: GroundLayer);
        Box("FallGround", 8.6f, -0.5f, 2.8f, 1, "FallGround", GroundLayer);
        Box("Ground", 15.6f, -0.5f, 8.8f, 1, layer: GroundLayer);
        Box("Ground", 30.5f, -0.5f, 19, 1, layer: GroundLayer);
        // The ladder spans x -4.5..-3.5 and y 2.5..6.5, as a trigger on its own layer.
        Box("Ladder", -4, 4.5f, 1, 4, layer: LadderLayer, trigger: true);

        ammo = Box("Ammo", 0, 0, 0.3f, 0.3f, "Ammo", trigger: true);
        // This must come before the AddComponent calls: once the ammo is out of Engine.objects,
        // its components get no Awake, and it takes no part in contacts.
        Engine.Prefab(ammo);
        // Instantiate repoints fields that refer to the original's own objects, so each clone's rb
        // is its own body.
        ammo.AddComponent<Bullet>().rb = ammo.AddComponent<Rigidbody2D>();
        ammo.AddComponent<DealsDamage>();

        // A 1x2 box at y 1 spans y 0..2, so it rests on the ground top at 0. Touches counts shared
        // edges as contact.
        player = Box("Player", 0, 1, 1, 2, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        var feet = Box("GroundCheck", 0, 0, 0.8f, 0.2f, trigger: true);
        // The parent setter keeps the world position, so the feet stay at the player's bottom
        // edge, one unit below its centre.
        feet.transform.parent = player.transform;
        var groundCheck = feet.AddComponent<GroundCheck>();
        // platformLayerMask is private, so it is set by reflection to the ground mask.
        typeof(GroundCheck).GetField("platformLayerMask", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(groundCheck, (LayerMask)(1 << GroundLayer));
        var p = player.AddComponent<Player>();
        p.animator = player.AddComponent<Animator>();
        p.moveSpeed = 5;
        p.jumpForce = 12;
        p.jumpTime = 0.35f;
        p.groundCheck = feet.transform;
        p.groundLayer = 1 << GroundLayer;
        p.ladderLayer = 1 << LadderLayer;
        p.climbSpeed = 4;
        p.distance = 2;
        p.spawnDistance = 1;
        p.ammoPrefab = ammo;
        player.AddComponent<DealsDamage>();

        // The enemy spans x 15.6..16.4 and y 0..1 on the ground piece 11.2..20. It has no
        // Rigidbody2D, so it only gets contacts with objects that have one.
        enemy = Box("Enemy", 16, 0.5f, 0.8f, 1, "Enemy", trigger: true);
        var e = enemy.AddComponent<Enemy>();
        e.animator = enemy.AddComponent<Animator>();
        // When isDead first turns true, the stub Animator calls this behaviour's OnStateEnter with
        // the state length of 0.5.
        e.animator.AddState("isDead", 0.5f, new DestroyOnExitAnimation());
        e.sp = enemy.AddComponent<SpriteRenderer>();
        e.speed = 1;
        e.groundDistancePatrol = 0.5f;
        e.patrolPlatform = e.doesLookAtPlayer = e.doesFollowPlayer = true;
        e.groundDetection = new GameObject("GroundDetection").transform;
        // This point is set 0.6 ahead of the enemy's centre, at ground height, before it is
        // parented, so it moves and turns with the enemy.
        e.groundDetection.position = new Vector3(16.6f, 0, 0);
        e.groundDetection.parent = enemy.transform;
        enemy.AddComponent<DealsDamage>();
        // The head spans y 1.0..1.2, a thin strip on top of the body's top edge at 1.
        var head = Box("Head", 16, 1.1f, 0.6f, 0.2f, "EnemyDamageCollider", trigger: true);
        head.transform.parent = enemy.transform;
        var hurt = enemy.AddComponent<EnemyReceiveDamage>();
        hurt.animator = e.animator;
        hurt.collider = head.GetComponent<Collider2D>();
        hurt.mainCollider = enemy.GetComponent<Collider2D>();

        sign = Box("Sign", -8, 1, 2, 2, trigger: true);
        sign.AddComponent<AnimationRange>().animator = sign.AddComponent<Animator>();
        // The lose trigger spans x -13..-12, just past the ground's left end at -12. The win
        // trigger spans 40..41, just past the last ground's end at 40. Both span y -5..5.
        Box("Lose", -12.5f, 0, 1, 10, trigger: true).AddComponent<LoseCondition>();
        Box("Win", 40.5f, 0, 1, 10, trigger: true).AddComponent<WinCondition>();

        // The MainCamera tag is what lets Camera.main, used in Program.cs, find this camera.
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().followTransform = player.transform;
        background = new GameObject("Background");
        background.transform.position = new Vector3(0, 3, 10);
        // bounds is a struct field, not a property, so this line sets the renderer's own size in
        // place.
        background.AddComponent<SpriteRenderer>().bounds.size = new Vector3(20, 10, 0);
        var parallax = background.AddComponent<Parallax>();
        parallax.cam = camera;
        parallax.parallaxEffect = 0.5f;
        new GameObject("Timer").AddComponent<Timer>();
        stats = new GameObject("PlayerStats");
        stats.AddComponent<PlayerStats>();
    }

    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged", int layer = 0, bool trigger = false)
    {
        // Position is the box's centre: the collider spans width and height around it.
        var box = new GameObject(name) { tag = tag, layer = layer };
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }
}
