/*
 * Builds the main scene entirely in code. Register hands Build to SceneManager once and caches the
 * index it returns. Build first makes the prefab templates (storm, barrel, boss, message, two
 * progress dots, end cap); each helper appends its root to a shared list so later steps can
 * reference it. Build then creates the root objects in a fixed numbered order and wires their
 * fields by direct assignment. It ends by moving every template under one inactive root. Make and
 * Box cover object creation, optional parenting and collider set-up, and the other helpers build
 * config assets and nested hierarchies.
 */
using System;
using System.Collections.Generic;
using Barrels;
using CalsaLio.Windows;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The main scene, made in code as the engine would load it: its data, its roots in order with
/// their inspector values, and the prefabs under an inactive root.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Cached build index. -1 means Register has not run yet, which is the test Register uses to
    /// add the scene only once.
    /// </summary>
    static int buildIndex = -1;

    /// <summary>
    /// Registers the scene's build action once; returns its build index.
    /// </summary>
    public static int Register()
    {
        if (buildIndex < 0)
        {
            // Build is passed as a delegate, not called here. Because the index is kept, later
            // calls return the same value instead of adding the scene again.
            buildIndex = SceneManager.AddScene(Build);
        }
        return buildIndex;
    }

    static void Build()
    {
        // Collects every template root made below, so step 13 can move them all under the inactive
        // root in one loop.
        var prefabs = new List<GameObject>();
        // The storm is made first because Barrel stores it in the barrel's StormStriker.
        var storm = Storm(prefabs);
        var barrel = Barrel(prefabs, storm);
        var boss = Boss(prefabs);
        var message = Message(prefabs);
        var dot = Dot(prefabs, "Dot");
        var explodingDot = Dot(prefabs, "ExplodingDot");
        // Only the exploding variant gets a timed self-destroy, with a one-second delay. Program's
        // map count relies on this component to tell the two dot kinds apart.
        explodingDot.gameObject.AddComponent<DestroyItselfAfterDelay>().DestroyDelay = 1f;
        // The end cap has no helper, so it is added to the template list by hand. VectrosityConfig
        // receives it in step 12.
        var endCap = Make("EndCap", null, typeof(SpriteRenderer));
        prefabs.Add(endCap);

        // 1. Settings and the controllers the others ask for in their Awake and Start.
        var settings = Make("Settings").AddComponent<Settings>();
        // Custom config is switched on and given a newly created config instance, whose fields
        // keep their defaults.
        settings.UseCustomConfig = true;
        settings.SuperSlimeCustomConfig = ScriptableObject.CreateInstance<SuperSlimeCustomConfig>();
        Make("Timer").AddComponent<Timer>();
        Make("Score").AddComponent<Score>();
        var levelController = Make("LevelController").AddComponent<LevelController>();
        levelController.LevelConfig = LevelConfig();
        var itemFactory = Make("ItemFactory").AddComponent<ItemFactory>();
        // The factory gets a single barrel template, the one built above, plus the five movement
        // patterns from Patterns.
        itemFactory.BarrelPrefabs = new List<GameObject> { barrel };
        itemFactory.MovementPatterns = Patterns();
        var audio = Make("Audio", null, typeof(AudioController), typeof(AudioSource)).GetComponent<AudioController>();
        // Creates one empty clip per SoundType, named after the value and made in the enum's
        // declared order. The index AudioController.PlaySound takes from the enum therefore lines
        // up with this array, and a new SoundType gets its clip here without further edits.
        audio.Clips = Array.ConvertAll((SoundType[])Enum.GetValues(typeof(SoundType)), t => new AudioClip { name = t.ToString() });
        var touch = Make("Touch").AddComponent<TouchController>();
        // This SimpleInput is the one Program's tap command triggers and the one the tap hint in
        // step 9 is given.
        touch.Input = touch.gameObject.AddComponent<SimpleInput>();

        // 2. BarrelController's Start makes the first barrel, which GameController's Start reads.
        Make("BarrelController").AddComponent<BarrelController>().Boss = boss;
        var gameController = Make("GameController").AddComponent<GameController>();

        // 3. The blob.
        gameController.Blob = Blob();

        // 4. The camera follows its target as its child.
        var cameraController = Make("CameraRig").AddComponent<CameraController>();
        // The target is a child of the rig, and the camera is made a child of the target, so
        // moving the target carries the camera.
        cameraController.CameraTarget = Make("CameraTarget", cameraController.transform).AddComponent<CameraTarget>();
        var mainCamera = Make("Main Camera", cameraController.CameraTarget.transform, typeof(Camera), typeof(CameraColor));
        mainCamera.tag = "MainCamera";
        // A z of -10 puts the camera in front of the sprites, which sit at z 0.
        mainCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
        var camera = mainCamera.GetComponent<Camera>();
        // An orthographic size of 12 gives a view 24 units tall. With the fixed 9:16 aspect set
        // next, that view is 24 × 9/16 = 13.5 units wide.
        camera.orthographicSize = 12f;
        camera.aspect = 9f / 16f;

        // 5. The background canvas and its colour sweep.
        Background();

        // 6. The tiled backdrop behind the level.
        var backdrop = Make("Backdrop", null, typeof(SpriteRenderer));
        // The backdrop is 24 by 40 units. BackgroundController reads this height in Awake to fix
        // its bottom edge, and Resize later changes only the height.
        backdrop.GetComponent<SpriteRenderer>().size = new Vector2(24f, 40f);
        backdrop.AddComponent<BackgroundController>();

        // 7. Messages.
        var gui = Make("GUI");
        var messages = gui.AddComponent<GUIMessageManager>();
        var pool = gui.AddComponent<ObjectPool>();
        // The pool is given the GUIMessage template as its object and a size of 6. The same
        // template is also the barrel message below.
        pool.PoolObject = message;
        pool.Size = 6;
        var guiController = gui.AddComponent<GUIController>();
        messages.BarrelMessage = message;
        // Both carry DestroyItselfAfterDelay. Program reports the top message only while it is
        // active and the boss-fight line only while BossFight is active.
        messages.TopScreenMessage = Make("TopMessage", gui.transform, typeof(TextMeshProUGUI), typeof(DestroyItselfAfterDelay));
        messages.BossFightMessage = Make("BossFight", gui.transform, typeof(DestroyItselfAfterDelay));
        messages.ColorFastShot = new Color(1f, 0.6f, 0f);
        // The next-level colour equals the primary colour of the first progress-map scheme below.
        messages.ColorNextLevel = new Color(0.05f, 0.91f, 1f);
        messages.ColorHighScore = new Color(1f, 0.85f, 0f);
        guiController.LblMessage = Make("Label", gui.transform, typeof(Text)).GetComponent<Text>();

        // 8. The level-progress map, shown on the first touch.
        var levelProgress = Make("LevelProgress", null, typeof(LevelProgressGUI));
        // The map gets a RectTransform and a Line child before its LevelProgressMap is added.
        var map = Make("Map", levelProgress.transform, typeof(RectTransform));
        Make("Line", map.transform, typeof(RectTransform), typeof(Image));
        var progressMap = map.AddComponent<LevelProgressMap>();
        progressMap.ProgressDotPrefab = dot;
        progressMap.ProgressDotExplodePrefab = explodingDot;
        progressMap.ColorSchemes = new List<ColorScheme>
        {
            Scheme(new Color(0.05f, 0.91f, 1f), new Color(1f, 0.85f, 0.2f)),
            Scheme(new Color(1f, 0.4f, 0.6f), new Color(1f, 0.9f, 0.3f))
        };
        // Dots are placed 30 units apart. The first scheme is cyan on yellow, the second pink on
        // yellow.
        progressMap.DistanceBetweenDots = 30f;
        map.SetActive(false);

        // 9. The tap hint and the HUD.
        Make("TapHint").AddComponent<DestroyOnFirstTouch>().SimpleInput = touch.Input;
        Make("Hud").AddComponent<DisableOnGameOver>();

        // 10. Lava, rising under the camera target once enough barrels exist.
        var lava = Make("Lava");
        // StartMovingAfterBarrel is the barrel count; here it is 3.
        lava.AddComponent<LavaController>().StartMovingAfterBarrel = 3;
        var surface = Make("Surface", lava.transform, typeof(Lava));
        // The surface sits 30 units below the lava root. Program reads its height through the
        // root's first child, so Surface must stay child 0. Its 40 by 4 trigger is wider than the
        // 24-unit gap between the walls.
        surface.transform.localPosition = new Vector3(0f, -30f, 0f);
        Box(surface, new Vector2(40f, 4f), Vector2.zero, true);
        var lavaMovement = lava.AddComponent<LavaMovement>();
        // LavaMovement is added disabled, so it does not move until something enables it. It then
        // follows the camera target at a RiseSpeed of 0.5.
        lavaMovement.enabled = false;
        lavaMovement.Target = cameraController.CameraTarget.transform;
        lavaMovement.RiseSpeed = 0.5f;

        // 11. The walls that end a missed flight.
        var boundary = Make("Boundary").AddComponent<SceneBoundaryDetector>().gameObject;
        // Two 2-unit-wide trigger strips, centred at x = -12 and x = 12 and 100000 units tall, so
        // they cover any height the level climbs to. Their inner edges at x = ±11 lie outside a
        // view centred at x 0, whose edges are at ±6.75.
        Box(boundary, new Vector2(2f, 100000f), new Vector2(-12f, 0f), true);
        Box(boundary, new Vector2(2f, 100000f), new Vector2(12f, 0f), true);

        // 12. The path lines' end caps.
        var vectrosity = Make("Vectrosity").AddComponent<VectrosityConfig>();
        vectrosity.EndCapObj = endCap;
        // Only one end cap is registered, named PathCap, with an empty texture of the same name.
        vectrosity.EndCaps = new[] { new EndCap { Name = "PathCap", Texture = new Texture2D { name = "PathCap" } } };

        // 13. Prefabs: children of an inactive root never wake; their clones do.
        var prefabRoot = Make("Prefabs");
        prefabRoot.SetActive(false);
        foreach (var prefab in prefabs)
        {
            // Passing false keeps each template's local position as it was built, not its world
            // position.
            prefab.transform.SetParent(prefabRoot.transform, false);
        }
    }

    /// <summary>
    /// Creates a named object with the given component types. When a parent is passed, it is
    /// attached without keeping world position, so local positions set afterwards are relative to
    /// that parent. With no parent it stays a scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// Adds a box collider with the given size, offset and trigger flag and returns it, so Barrel
    /// can collect the solid rim boxes.
    /// </summary>
    static BoxCollider2D Box(GameObject go, Vector2 size, Vector2 offset, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.offset = offset;
        box.isTrigger = trigger;
        return box;
    }

    static ColorScheme Scheme(Color primary, Color secondary)
    {
        return new ColorScheme { PrimaryColor = primary, SecondaryColor = secondary };
    }

    /// <summary>
    /// Builds three level schemes in order. The first has static barrels only, with one barrel and
    /// no level-change indication. The second mixes static, vertical and horizontal movement and
    /// ends on a boss. The third uses sinusoidal, square and vertical movement with a 35° rotation,
    /// 0.9 scale and 1.5 speed. Fields left out keep their type's defaults.
    /// </summary>
    static SuperSlimeLevelConfig LevelConfig()
    {
        var config = ScriptableObject.CreateInstance<SuperSlimeLevelConfig>();
        config.LevelSchemes = new List<LevelSchemeStruct>
        {
            new LevelSchemeStruct
            {
                Patterns = new List<MovementPattern.Pattern> { MovementPattern.Pattern.Static },
                BarrelsInLevel = 1,
                IndicateLevelChange = false
            },
            new LevelSchemeStruct
            {
                Patterns = new List<MovementPattern.Pattern> { MovementPattern.Pattern.Static, MovementPattern.Pattern.Vertical, MovementPattern.Pattern.Horizontal },
                BossAtLevelEnd = true,
                IndicateLevelChange = false
            },
            new LevelSchemeStruct
            {
                Patterns = new List<MovementPattern.Pattern> { MovementPattern.Pattern.Sinusoidal, MovementPattern.Pattern.Square, MovementPattern.Pattern.Vertical },
                BossAtLevelEnd = true,
                RotationAngle = 35f,
                BarrelScale = 0.9f,
                BarrelMovementSpeed = 1.5f
            }
        };
        return config;
    }

    /// <summary>
    /// Each point list is laid out around the origin. Vertical and horizontal go one unit each way.
    /// The sinusoid runs from x = -1.5 to 1.5, with y at +0.7 and -0.7 at x = -0.75 and x = 0.75.
    /// The square visits its corners at ±1. Static has no points.
    /// </summary>
    static List<MovementPattern> Patterns()
    {
        return new List<MovementPattern>
        {
            Pattern(MovementPattern.Pattern.Static),
            Pattern(MovementPattern.Pattern.Vertical, new Vector2(0f, -1f), new Vector2(0f, 1f)),
            Pattern(MovementPattern.Pattern.Horizontal, new Vector2(-1f, 0f), new Vector2(1f, 0f)),
            Pattern(MovementPattern.Pattern.Sinusoidal, new Vector2(-1.5f, 0f), new Vector2(-0.75f, 0.7f), new Vector2(0f, 0f), new Vector2(0.75f, -0.7f), new Vector2(1.5f, 0f)),
            Pattern(MovementPattern.Pattern.Square, new Vector2(-1f, -1f), new Vector2(-1f, 1f), new Vector2(1f, 1f), new Vector2(1f, -1f))
        };
    }

    static MovementPattern Pattern(MovementPattern.Pattern type, params Vector2[] points)
    {
        var pattern = ScriptableObject.CreateInstance<MovementPattern>();
        // Each asset is named after its movement type. It gets its own list built from the points
        // array.
        pattern.name = type.ToString();
        pattern.MovementType = type;
        pattern.MovementPoints = new List<Vector2>(points);
        return pattern;
    }

    static GameObject Blob()
    {
        var blob = Make("Blob", null, typeof(Blob), typeof(Rigidbody2D), typeof(CircleCollider2D));
        blob.tag = "Player";
        // A gravity scale of 0 keeps the blob from falling under physics gravity, so all its
        // motion must come from elsewhere.
        blob.GetComponent<Rigidbody2D>().gravityScale = 0f;
        blob.GetComponent<CircleCollider2D>().radius = 0.4f;

        var script = blob.GetComponent<Blob>();
        script.Body = Make("Body", blob.transform).transform;
        var face = Make("Face", blob.transform, typeof(BlobFace), typeof(Animator)).GetComponent<BlobFace>();
        // Three animation name lists, two names each, for the face's typical, perfect and flying
        // states.
        face.TypicalAnimations = new List<string> { "smile", "wink" };
        face.PerfectAnimations = new List<string> { "grin", "starry" };
        face.FlyingAnimations = new List<string> { "whee", "scared" };
        script.Face = face.transform;
        script.FaceDead = Make("FaceDead", blob.transform);
        script.Torso = Make("Torso", blob.transform).transform;
        script.Splash = Make("Splash", blob.transform, typeof(SplashBlob), typeof(SpriteRenderer));
        // The splash gets two empty sprites, named Splash1 and Splash2.
        script.Splash.GetComponent<SplashBlob>().Sprites = new[] { new Sprite { name = "Splash1" }, new Sprite { name = "Splash2" } };
        Make("Trail", blob.transform, typeof(TrailRenderer));

        // Here the tentacle controller sits on the parent and each tentacle is its own child. In
        // Background, by contrast, the tentacles and their controller share one object.
        var tentacles = Make("Tentacles", blob.transform, typeof(MacekController));
        Tentacle(tentacles, "Macek1");
        Tentacle(tentacles, "Macek2");
        return blob;
    }

    /// <summary>
    /// Adds one tentacle child. Its head transform and body object each carry a SpriteRenderer.
    /// </summary>
    static void Tentacle(GameObject parent, string name)
    {
        var macek = Make(name, parent.transform).AddComponent<Macek>();
        macek.Head = Make("Head", macek.transform, typeof(SpriteRenderer)).transform;
        macek.Body = Make("Body", macek.transform, typeof(SpriteRenderer));
    }

    /// <summary>
    /// The 1080 by 1920 canvas has the same 9:16 ratio as the camera.
    /// </summary>
    static void Background()
    {
        var canvas = Make("BackgroundCanvas", null, typeof(RectTransform), typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080f, 1920f);
        var background = Make("Background", canvas.transform);
        var circle = Make("Circle", background.transform, typeof(RectTransform), typeof(SpriteRenderer));
        var primary = Make("Primary", background.transform, typeof(SpriteRenderer), typeof(ColorSmoothSwitcher));

        // The tentacles are on the same object as their controller, before it, so that they are
        // awake when its OnEnable expands them.
        var macki = Make("Macki", background.transform, typeof(BackgroundMacki));
        // Both Macek components are added to macki itself. Their heads and bodies are separate
        // children, named with the tentacle's prefix.
        foreach (var name in new[] { "Macek1", "Macek2" })
        {
            var macek = macki.AddComponent<Macek>();
            macek.Head = Make(name + "Head", macki.transform, typeof(SpriteRenderer)).transform;
            macek.Body = Make(name + "Body", macki.transform, typeof(SpriteRenderer));
        }
        // ExpandOnStart is set on the controller.
        macki.AddComponent<MacekController>().ExpandOnStart = true;

        var toggler = background.AddComponent<BackgroundToggler>();
        toggler.Circle = circle;
        // The toggler gets the circle object, a scale speed of 500 and the primary SpriteRenderer
        // to recolour.
        toggler.ScaleSpeed = 500f;
        toggler.MacekMaterial = new Material { name = "Macek" };
        toggler.PrimaryBackground = primary.GetComponent<SpriteRenderer>();
        // Three dark background schemes: blue, purple and green. Each secondary colour is a
        // lighter shade of its primary.
        toggler.ColorSchemes = new List<ColorScheme>
        {
            Scheme(new Color(0.16f, 0.2f, 0.36f), new Color(0.3f, 0.36f, 0.6f)),
            Scheme(new Color(0.36f, 0.16f, 0.3f), new Color(0.6f, 0.3f, 0.5f)),
            Scheme(new Color(0.12f, 0.32f, 0.2f), new Color(0.25f, 0.55f, 0.35f))
        };
    }

    /// <summary>
    /// Builds the barrel template. Its 1.4-unit square catch box is a trigger centred on the root.
    /// The children hold its visuals, blob target, water, splash particles, glows, arrows, and
    /// mirrored rims and detectors.
    /// </summary>
    static GameObject Barrel(List<GameObject> prefabs, GameObject storm)
    {
        var root = Make("Barrel", null, typeof(Barrel), typeof(BarrelMovement), typeof(MovementPathRenderer), typeof(StormStriker));
        prefabs.Add(root);
        Box(root, new Vector2(1.4f, 1.4f), Vector2.zero, true);
        var barrel = root.GetComponent<Barrel>();
        // The barrel has a throw force of 1000 and a destroy delay of 3 seconds.
        barrel.ThrowForce = 1000f;
        barrel.DestroyDelay = 3f;
        root.GetComponent<StormStriker>().Storm = storm;

        var body = Make("Body", root.transform, typeof(SpriteRenderer), typeof(SpriteFader), typeof(AnimateRecoil));
        barrel.AnimateRecoil = body.GetComponent<AnimateRecoil>();

        var target = Make("Target", root.transform, typeof(BlobTargetKeeper)).GetComponent<BlobTargetKeeper>();
        // The blob target starts one unit below the barrel's centre. That is inside the catch box,
        // whose bottom edge is at y = -0.7.
        target.InitialPosition = new Vector3(0f, -1f, 0f);
        target.TransitionSpeed = 5f;
        barrel.BlobTargetPosition = target.transform;

        var water = Make("Water", root.transform).AddComponent<Water>();
        water.WaveFront = Make("WaveFront", water.transform).transform;
        water.WaveBack = Make("WaveBack", water.transform).transform;

        var splash = Make("Splash", root.transform).AddComponent<EdgeSplash>();
        splash.ParticlesIn = new[] { Make("In", splash.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
        splash.ParticlesOut = new[] { Make("Out", splash.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };

        var glow = Make("Glow", root.transform).AddComponent<GlowManager>();
        glow.GlowStars = Make("GlowStars", glow.transform, typeof(Glow), typeof(SpriteRenderer));
        glow.GlowFlash = Make("GlowFlash", glow.transform, typeof(Glow), typeof(SpriteRenderer));
        // Both glows start inactive.
        glow.GlowStars.SetActive(false);
        glow.GlowFlash.SetActive(false);

        barrel.Arrows = Make("Arrows", root.transform);

        // The mouth is the barrel's local up. Rims sit inside the catch box beside it; detectors
        // lie in front of it, the perfect ones at its edges and the lucky ones further out.
        barrel.CollidersOuter = new List<BoxCollider2D>();
        // side is -1 on the left and 1 on the right, mirroring each piece across the barrel's
        // local y axis.
        foreach (var side in new[] { -1f, 1f })
        {
            var rim = Make("Rim", root.transform, typeof(BarrelBorder));
            // Each rim spans x from 0.5 to 0.7 (mirrored on the left) and y from 0 to 0.6, so it
            // stays within the catch box, whose edges are at ±0.7.
            rim.transform.localPosition = new Vector3(0.6f * side, 0.3f, 0f);
            // The rims are the only non-trigger boxes on the barrel, and the only ones kept in
            // CollidersOuter.
            barrel.CollidersOuter.Add(Box(rim, new Vector2(0.2f, 0.6f), Vector2.zero, false));

            var perfect = Make("PerfectDetector", root.transform, typeof(PerfectDetector));
            // Each perfect detector spans y from 0.9 to 1.9, above the catch box top at 0.7, and x
            // from 0.6 to 0.8 on its side.
            perfect.transform.localPosition = new Vector3(0.7f * side, 1.4f, 0f);
            Box(perfect, new Vector2(0.2f, 1f), Vector2.zero, true);

            var lucky = Make("LuckyDetector", root.transform);
            // Each lucky detector spans x from 1.1 to 1.7, outside the perfect one, at the same
            // height.
            lucky.transform.localPosition = new Vector3(1.4f * side, 1.4f, 0f);
            Box(lucky, new Vector2(0.6f, 1f), Vector2.zero, true);
            var particle = Make("Particle", lucky.transform, typeof(DisableItself));
            // The particle starts inactive and is handed to the LuckyDetector.
            particle.SetActive(false);
            lucky.AddComponent<LuckyDetector>().Particle = particle;
        }
        return root;
    }

    /// <summary>
    /// Builds the boss template. It has a 3 by 3 trigger, a 1 by 1 Core trigger carrying
    /// DestroyOnEnter, and two solid borders. The borders span x from 1.0 to 1.4 on each side and y
    /// ±1.25, inside the outer box.
    /// </summary>
    static GameObject Boss(List<GameObject> prefabs)
    {
        var root = Make("Boss", null, typeof(Boss), typeof(BossMovement), typeof(DestroyOnExit));
        prefabs.Add(root);
        Box(root, new Vector2(3f, 3f), Vector2.zero, true);
        Make("Sprite", root.transform, typeof(Animator));
        Box(Make("Core", root.transform, typeof(DestroyOnEnter)), new Vector2(1f, 1f), Vector2.zero, true);
        foreach (var side in new[] { -1f, 1f })
        {
            var border = Make("Border", root.transform, typeof(BossBorder));
            border.transform.localPosition = new Vector3(1.2f * side, 0f, 0f);
            Box(border, new Vector2(0.4f, 2.5f), Vector2.zero, false);
        }
        return root;
    }

    /// <summary>
    /// Builds the message template: one object with main and secondary TextMeshPro children.
    /// Program joins the two texts into its status line.
    /// </summary>
    static GameObject Message(List<GameObject> prefabs)
    {
        var root = Make("GUIMessage", null, typeof(GUIMessage), typeof(TMPHelper), typeof(DestroyItselfAfterDelay));
        prefabs.Add(root);
        var message = root.GetComponent<GUIMessage>();
        message.MainText = Make("Main", root.transform, typeof(TextMeshPro)).GetComponent<TextMeshPro>();
        message.SecondaryText = Make("Secondary", root.transform, typeof(TextMeshPro)).GetComponent<TextMeshPro>();
        return root;
    }

    /// <summary>
    /// Builds a UI dot with a Fill child and a Warning child that starts inactive. It returns the
    /// GuiDot so callers can use either dot as a typed prefab.
    /// </summary>
    static GuiDot Dot(List<GameObject> prefabs, string name)
    {
        var root = Make(name, null, typeof(RectTransform), typeof(Image), typeof(GuiDot));
        prefabs.Add(root);
        Make("Fill", root.transform, typeof(RectTransform), typeof(Image));
        Make("Warning", root.transform, typeof(RectTransform), typeof(TextMeshProUGUI)).SetActive(false);
        return root.GetComponent<GuiDot>();
    }

    static GameObject Storm(List<GameObject> prefabs)
    {
        var storm = Make("Storm", null, typeof(MoveTowardsAndDie), typeof(SpriteRenderer));
        prefabs.Add(storm);
        // The storm flies at 30 units a second.
        storm.GetComponent<MoveTowardsAndDie>().Speed = 30f;
        return storm;
    }
}
