/*
 * Singleton that hands out random barrel prefabs and the movement pattern asset for the type
 * LevelController picks next. Init indexes the pattern list by MovementType, so later lookups use
 * the enum value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemFactory : MonoBehaviour
{
    public static ItemFactory Instance;

    public List<GameObject> BarrelPrefabs;
    public List<MovementPattern> MovementPatterns;

    private Dictionary<MovementPattern.Pattern, MovementPattern> movementPatternsDict;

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

    void Init()
    {
        movementPatternsDict = new Dictionary<MovementPattern.Pattern, MovementPattern>();
        foreach (var movementPattern in MovementPatterns)
        {
            // The first pattern of each type wins; later duplicates are only logged.
            if (movementPatternsDict.ContainsKey(movementPattern.MovementType))
            {
                Debug.Log("Duplicate Movement Pattern in ItemFactory, ignoring: " + movementPattern.MovementType);
                continue;
            }
            movementPatternsDict.Add(movementPattern.MovementType, movementPattern);
        }
    }

    public GameObject GetBarrel()
    {
        if (BarrelPrefabs.Count == 0)
        {
            throw new UnityException("No barrel prefabs");
        }

        // Picks from BarrelPrefabs through ListHelper.GetRandomItem; an empty list throws instead.
        return ListHelper.GetRandomItem(BarrelPrefabs);
    }

    public MovementPattern GetMovementPattern()
    {
        if (MovementPatterns.Count == 0)
        {
            throw new UnityException("No barrel prefabs");
        }

        var nextPattern = LevelController.Instance.NextMovementPattern();
        // A type with no registered pattern is logged, and the dictionary indexer then throws
        // KeyNotFoundException.
        if (!movementPatternsDict.ContainsKey(nextPattern))
        {
            Debug.Log("Pattern not in dict: " + nextPattern);
        }
        return movementPatternsDict[nextPattern];
    }
}
