/*
 * Spawns barrels in a zigzag that climbs upward, keeps them in a dictionary keyed by spawn index
 * and answers neighbour lookups by a barrel's BarrelId. Awake sets up the singleton and reads
 * optional custom settings. Start builds the first barrels and subscribes to game-over and
 * level-change events. Each CreateBarrel call picks a random prefab, scales it for the level, may
 * attach a boss, aims the new barrel at its predecessor and then advances the spawn position. Each
 * catch calls CreateBarrel, so the track grows by one barrel per catch.
 */
using System.Collections.Generic;
using UnityEngine;

public class BarrelController : MonoBehaviour
{
    public static BarrelController Instance;

    public Vector2 BarrelInitialPosition;
    /// <summary>
    /// Number of barrels built at start: CreateBarrels makes one, then BarrelsToGenerateAhead minus
    /// one more, so any value below 1 still yields one barrel.
    /// </summary>
    public int BarrelsToGenerateAhead = 1;

    public GameObject Boss;

    public float DistanceToNextBarrel = 7f;
    public System.Action OnBarrelGenerated;

    public Dictionary<int, Barrel> Barrels { get; private set; }
    public Barrel ActiveBarrel { get; set; }

    /// <summary>
    /// Where the next barrel will appear; starts at BarrelInitialPosition and moves after each
    /// spawn.
    /// </summary>
    Vector2 nextBarrelPosition;
    Quaternion quaternionZero;

    /// <summary>
    /// barrelInLevelCount counts every barrel spawned. barrelWithBossCount is a running total of
    /// BarrelsInLevel across level changes, and a boss appears when the two are equal.
    /// </summary>
    int barrelInLevelCount = 0;
    int barrelWithBossCount = 0;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        Init();
    }

    private void Init()
    {
        if (Settings.Instance.UseCustomConfig)
        {
            DistanceToNextBarrel = Settings.Instance.SuperSlimeCustomConfig.DistanceToNextBarrel;
            BarrelInitialPosition = Settings.Instance.SuperSlimeCustomConfig.BarrelInitialPosition;
            BarrelsToGenerateAhead = Settings.Instance.SuperSlimeCustomConfig.BarrelsToGenerateAhead;
        }
        quaternionZero = new Quaternion();

        Barrels = new Dictionary<int, Barrel>();
        nextBarrelPosition = BarrelInitialPosition;
    }

    void Start()
    {
        CreateBarrels();
        GameController.Instance.OnGameOver += DestroyActiveBarrel;
        LevelController.Instance.OnLevelAnyChanged += UpdateBossBarrelCount;
    }

    void UpdateBossBarrelCount()
    {
        // Adds the new level's barrel count to the running total, so the boss target is
        // cumulative. Example: two levels of 8 barrels give targets of 8 and then 16.
        barrelWithBossCount += LevelController.Instance.CurrentLevel.BarrelsInLevel;
    }

    void DestroyActiveBarrel(bool state)
    {
        if (ActiveBarrel == null)
        {
            return;
        }
        ActiveBarrel.SmoothDestroy();
    }

    void CreateBarrels()
    {
        CreateBarrel(true);
        for (int i = 1; i < BarrelsToGenerateAhead; i++)
        {
            CreateBarrel(false);
        }
    }

    public BossMovement SpawnBoss()
    {
        if (Settings.Instance.UseCustomConfig && !Settings.Instance.SuperSlimeCustomConfig.BossFightsEnabled)
        {
            return null;
        }

        // Called before nextBarrelPosition advances, so the boss sits at x 0, half a step below
        // the barrel being spawned and between it and the previous one. It stays inactive until
        // CreateBarrel gives it targets.
        var boss = Instantiate(Boss, new Vector2(0, nextBarrelPosition.y - DistanceToNextBarrel / 2), quaternionZero);
        boss.SetActive(false);
        return boss.GetComponent<BossMovement>();
    }

    public void CreateBarrel(bool isActive)
    {
        var barrelPrefab = ItemFactory.Instance.GetBarrel();
        var barrelObj = Instantiate(barrelPrefab, nextBarrelPosition, new Quaternion());

        //Set barrel scale
        if (LevelController.Instance.CurrentLevel.BarrelScale != 1f)
        {
            // Skipped when the scale is exactly 1; otherwise the prefab's local scale is
            // multiplied, so 0.8 turns (1,1,1) into (0.8,0.8,0.8).
            var scale = barrelObj.transform.localScale;
            scale *= LevelController.Instance.CurrentLevel.BarrelScale;
            barrelObj.transform.localScale = scale;
        }

        var barrel = barrelObj.GetComponent<Barrel>();

        //The boss spawn
        BossMovement boss = null;
        // A boss needs the level flag, a spawn count equal to the running target and more than two
        // barrels already spawned, so the first three barrels never carry one.
        if (LevelController.Instance.CurrentLevel.BossAtLevelEnd
            && barrelInLevelCount == barrelWithBossCount
            && barrelInLevelCount > 2)
        {
            boss = SpawnBoss();
            barrel.BossBarrel = true;
        }
        // Keys are 0, 1, 2 in creation order; the lookups below use BarrelId as the key.
        Barrels.Add(Barrels.Count, barrel);

        // Flips x and climbs by DistanceToNextBarrel. Example: start (2, 0) and distance 7 give
        // (2, 0), (-2, 7), (2, 14).
        nextBarrelPosition.x = -nextBarrelPosition.x;
        nextBarrelPosition.y += DistanceToNextBarrel;

        // The new barrel is aimed at its predecessor; for the first barrel GetPreviousBarrel
        // returns null because the dictionary holds only one entry.
        var prevBarrel = GetPreviousBarrel(barrel);
        if (prevBarrel != null)
        {
            barrel.Activate(prevBarrel);
        }

        if (OnBarrelGenerated != null)
        {
            OnBarrelGenerated.Invoke();
        }

        // The boss moves between the previous barrel and the new one, and is shown only after
        // those targets are set.
        if(boss != null)
        {
            boss.SetTargets(GetPreviousBarrel(barrel).transform, barrel.transform);
            boss.gameObject.SetActive(true);
        }

        barrelInLevelCount++;
    }

    public Barrel GetFirstOrDefaultBarrel()
    {
        if (Barrels.Count < 1)
        {
            Debug.Log("No barrels!");
            return null;
        }
        return Barrels[0];
    }

    public Barrel GetNextBarrel(Barrel currentBarrel)
    {
        // A barrel with id n has a successor only when key n+1 exists, meaning at least n+2
        // entries. Example: id 3 needs five barrels.
        if (Barrels.Count < currentBarrel.BarrelId + 2)
        {
            Debug.Log("There's no next barrel; current barrel id: " + currentBarrel.BarrelId);
            return null;
        }
        return Barrels[currentBarrel.BarrelId + 1];
    }

    public Barrel GetPreviousBarrel(Barrel currentBarrel)
    {
        // With fewer than two barrels there is no predecessor; otherwise the entry at key BarrelId
        // - 1 is returned.
        if (Barrels.Count < 2)
        {
            return null;
        }

        return Barrels[currentBarrel.BarrelId - 1];
    }

    public Barrel GetLastBarrel()
    {
        // Returns the most recently spawned barrel, since keys follow spawn order.
        return Barrels[Barrels.Count - 1];
    }
}
