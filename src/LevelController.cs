/*
 * Feeds barrel movement patterns level by level from the configured schemes. Each
 * NextMovementPattern call asks the current scheme for a pattern. When the scheme runs out, the
 * controller pulls the next scheme, raises the level events and tries again. The feed is one-way
 * forward, so after the last scheme it keeps returning that scheme.
 */
using System;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public delegate void BarrelChanged(int index);
    public Action OnLevelChanged;
    public Action OnLevelAnyChanged;
    public SuperSlimeLevelConfig LevelConfig;

    public BarrelChanged OnBarrelChanged;

    ListLooper<LevelSchemeStruct> levelFeed;

    public static LevelController Instance;

    public LevelSchemeStruct CurrentLevel { get; private set; }
    public int CurrentLevelNumber { get; private set; }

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
        if(LevelConfig.LevelSchemes.Count == 0)
        {
            // With an empty list, the first Pull below would index -1 and throw, so an empty
            // config is rejected here.
            throw new UnityException("No level schemes defined in LevelController.cs");
        }

        // Zeroes each scheme's barrel counter so every level starts at its first barrel.
        LevelConfig.LevelSchemes.ForEach(l => l.Reset());

        levelFeed = new ListLooper<LevelSchemeStruct>(LevelConfig.LevelSchemes, ListLooper<LevelSchemeStruct>.LoopType.OneWayForward);
        CurrentLevel = levelFeed.Pull();
        CurrentLevelNumber = 1;
    }

    public MovementPattern.Pattern NextMovementPattern()
    {
        MovementPattern.Pattern? pattern = CurrentLevel.NextPattern();

        if (!pattern.HasValue)
        {
            CurrentLevel = levelFeed.Pull();

            if(OnLevelAnyChanged != null)
            {
                OnLevelAnyChanged();
            }

            if (CurrentLevel.IndicateLevelChange && OnLevelChanged != null)
            {
                // The level number only grows when a listener exists, because both checks share
                // one condition.
                CurrentLevelNumber++;
                OnLevelChanged();
            }

            // Recurses to take the new scheme's first pattern. A repeated last scheme starts over,
            // because its counter went back to 0 when it returned null.
            return NextMovementPattern();
        }

        if(OnBarrelChanged != null)
        {
            // After a level's first pattern CurrentBarrel is 1, so listeners receive index 0.
            OnBarrelChanged(CurrentLevel.CurrentBarrel - 1); // 1 because CurrentBarrel counts from 1 not 0
        }

        return (MovementPattern.Pattern)pattern;
    }
}
