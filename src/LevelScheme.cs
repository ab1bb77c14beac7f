/*
 * Defines a level twice: as a ScriptableObject asset and as a serializable plain class, both with
 * the same fields and logic. Each hands out up to BarrelsInLevel random patterns, counting them in
 * CurrentBarrel. It then returns null once and restarts the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Level Scheme")]
public class LevelScheme : ScriptableObject
{
    public int CurrentBarrel { get; private set; }

    [SerializeField] public List<MovementPattern.Pattern> Patterns;

    [SerializeField] public bool BossAtLevelEnd;
    [SerializeField] public int BarrelsInLevel = 5;
    [SerializeField] public float RotationAngle = 30f;
    [SerializeField] public float BarrelScale = 1f;
    [SerializeField] public bool IndicateLevelChange = true;
    [SerializeField] public float BarrelMovementSpeed = 1f;

    /// <summary>
    /// Zeroes the counter whenever Unity enables the asset.
    /// </summary>
    private void OnEnable()
    {
        CurrentBarrel = 0;
    }

    public MovementPattern.Pattern? NextPattern()
    {
        // Example with BarrelsInLevel 5: calls 1 to 5 return patterns with CurrentBarrel 1 to 5.
        // Call 6 returns null and sets the counter to 0, and call 7 starts again.
        if (CurrentBarrel >= BarrelsInLevel)
        {
            CurrentBarrel = 0;
            return null;
        }

        CurrentBarrel++;
        // Patterns must not be empty, because GetRandomItem indexes the list directly.
        return ListHelper.GetRandomItem(Patterns);
    }

    public void Reset()
    {
        CurrentBarrel = 0;
    }
}

[Serializable]
public class LevelSchemeStruct
{
    public int CurrentBarrel { get; private set; }

    [SerializeField] public List<MovementPattern.Pattern> Patterns;

    [SerializeField] public bool BossAtLevelEnd;
    [SerializeField] public int BarrelsInLevel = 5;
    [SerializeField] public float RotationAngle = 30f;
    [SerializeField] public float BarrelScale = 1f;
    [SerializeField] public bool IndicateLevelChange = true;
    [SerializeField] public float BarrelMovementSpeed = 1f;

    private void OnEnable()
    {
        CurrentBarrel = 0;
    }

    public MovementPattern.Pattern? NextPattern()
    {
        if (CurrentBarrel >= BarrelsInLevel)
        {
            CurrentBarrel = 0;
            return null;
        }

        CurrentBarrel++;
        return ListHelper.GetRandomItem(Patterns);
    }

    /// <summary>
    /// LevelController calls this on every scheme at startup, clearing counts left from earlier
    /// play.
    /// </summary>
    public void Reset()
    {
        CurrentBarrel = 0;
    }
}
