/*
 * Checks game rules: where the lava setting comes from, how level schemes feed movement patterns
 * and level events, list checks in the item factory, map dots, top-message locking, boundary game
 * over and rim hits. Component tests build their part with Make in an empty scene. The flight and
 * message tests load the full scene through Scene.Load and drive it with Engine frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// The object stays inactive while setup runs, so the component starts with its fields already
    /// set; activation then runs its start-up code before Make returns.
    /// </summary>
    static T Make<T>(System.Action<T> setup) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var component = go.AddComponent<T>();
        setup(component);
        go.SetActive(true);
        return component;
    }

    [Fact]
    public void LavaSettingComesFromTheConfigElsePlayerPrefs()
    {
        Scene.LoadEmpty();
        PlayerPrefs.DeleteAll();
        var config = ScriptableObject.CreateInstance<SuperSlimeCustomConfig>();
        config.LavaEnabled = false;
        PlayerPrefs.SetInt("LavaEnabled", 1);
        // With a config assigned, its LavaEnabled false wins over the stored PlayerPrefs value of
        // 1.
        Assert.False(Make<Settings>(s => s.SuperSlimeCustomConfig = config).UseLava);

        // Without the config the first run stores 1 and keeps the inspector value; later runs
        // read the stored choice.
        PlayerPrefs.DeleteAll();
        Assert.False(Make<Settings>(s => { s.UseCustomConfig = false; s.UseLava = false; }).UseLava);
        Assert.Equal(1, PlayerPrefs.GetInt("LavaEnabled"));
        PlayerPrefs.SetInt("LavaEnabled", 0);
        // The stored 0 is read even though the inspector default is not touched here.
        Assert.False(Make<Settings>(s => s.UseCustomConfig = false).UseLava);

        // Lava off: the lava turns itself off.
        Scene.Load(setup: () => Settings.Instance.UseLava = false);
        Assert.Null(Scene.Find<LavaController>());
    }

    [Fact]
    public void LevelsFeedPatternsAndTheFactoryChecksItsLists()
    {
        Scene.LoadEmpty();
        var config = ScriptableObject.CreateInstance<SuperSlimeLevelConfig>();
        config.LevelSchemes = new List<LevelSchemeStruct>();
        // An empty scheme list makes the level controller throw UnityException when it starts.
        Assert.Throws<UnityException>(() => Make<LevelController>(l => l.LevelConfig = config));

        var vertical = MovementPattern.Pattern.Vertical;
        // Scheme one has one static barrel and scheme two has two vertical barrels.
        config.LevelSchemes.Add(new LevelSchemeStruct { Patterns = new List<MovementPattern.Pattern> { MovementPattern.Pattern.Static }, BarrelsInLevel = 1 });
        config.LevelSchemes.Add(new LevelSchemeStruct { Patterns = new List<MovementPattern.Pattern> { vertical }, BarrelsInLevel = 2 });
        // The scene is reloaded so the controller that failed above is dropped before the working
        // one is built.
        Scene.LoadEmpty();
        var levels = Make<LevelController>(l => l.LevelConfig = config);
        var highlighted = new List<int>();
        levels.OnBarrelChanged += highlighted.Add;
        Assert.Equal(MovementPattern.Pattern.Static, levels.NextMovementPattern());

        // A new scheme counts as a stage only when someone listens.
        Assert.Equal(vertical, levels.NextMovementPattern());
        // Moving into the second scheme with no OnLevelChanged listener leaves the level number at
        // 1. After a listener is added, the next entry into a scheme raises it to 2.
        Assert.Equal(1, levels.CurrentLevelNumber);
        levels.OnLevelChanged += () => { };
        levels.NextMovementPattern();
        Assert.Equal(vertical, levels.NextMovementPattern());
        Assert.Equal(2, levels.CurrentLevelNumber);
        // The four calls raised OnBarrelChanged with the indices 0, 0, 1, 0.
        Assert.Equal(new List<int> { 0, 0, 1, 0 }, highlighted);

        var factory = Make<ItemFactory>(f =>
        {
            f.BarrelPrefabs = new List<GameObject>();
            f.MovementPatterns = new List<MovementPattern> { Pattern(vertical, 1f), Pattern(vertical, 2f) };
        });
        // An empty prefab list throws UnityException on GetBarrel, and an empty pattern list does
        // the same on GetMovementPattern.
        Assert.Throws<UnityException>(() => factory.GetBarrel());
        Assert.Equal(1f, factory.GetMovementPattern().MovementSpeed);
        factory.MovementPatterns.Clear();
        Assert.Throws<UnityException>(() => factory.GetMovementPattern());
    }

    static MovementPattern Pattern(MovementPattern.Pattern type, float speed)
    {
        var pattern = ScriptableObject.CreateInstance<MovementPattern>();
        pattern.MovementType = type;
        pattern.MovementSpeed = speed;
        return pattern;
    }

    [Fact]
    public void MapSpawnsADotPerBarrelWhateverTheFrameRate()
    {
        Scene.Load();
        // The map is the first child of LevelProgressGUI. Five 0.4 s frames, far longer than
        // usual, must still leave exactly 6 dots that are not set to destroy themselves.
        var map = Scene.Find<LevelProgressGUI>().transform.GetChild(0).gameObject;
        map.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            Engine.Frame(0.4f);
        }
        Assert.Equal(6, map.GetComponentsInChildren<GuiDot>().Count(d => d.GetComponent<DestroyItselfAfterDelay>() == null));
    }

    [Fact]
    public void StageAndRecordMessagesHoldTheTopForALock()
    {
        Scene.Load();
        var messages = GUIMessageManager.Instance;
        messages.ShowHighScoreMessage();
        messages.ShowSpeedMessage();
        // The record message holds the top, so the speed message shown right after it does not
        // replace it. After 0.6 s the speed message gets through and in turn blocks a new record
        // message.
        Assert.Equal("NEW RECORD!", Scene.Top);
        Engine.Run(0.6f);
        messages.ShowSpeedMessage();
        Assert.Equal("FAST SHOT!", Scene.Top);
        messages.ShowHighScoreMessage();
        Assert.Equal("FAST SHOT!", Scene.Top);
    }

    [Fact]
    public void BoundaryEndsOnlyAStartedUndockedFlight()
    {
        Scene.Load();
        var blob = Scene.Blob;
        var wall = new Vector3(-11.5f, 10f, 0f);
        // An undocked blob at the wall ends nothing before StartGame is called.
        blob.Undock();
        blob.transform.position = wall;
        Engine.Run(0.1f);
        Assert.False(GameController.Instance.IsGameOver);

        GameController.Instance.StartGame();
        blob.transform.position = Vector3.zero;
        blob.Dock(Scene.Barrel(0));
        Engine.Run(0.1f);
        // A docked blob carried to the wall by its barrel does not end the game either; only an
        // undocked blob reaching the wall after the start does.
        Scene.Barrel(0).transform.position = wall;
        Engine.Run(0.1f);
        Assert.False(GameController.Instance.IsGameOver);

        blob.Undock();
        blob.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        blob.transform.position = wall;
        Engine.Run(0.1f);
        Assert.True(GameController.Instance.IsGameOver);
    }

    [Fact]
    public void RimHitByAFlyingBlobEndsTheRun()
    {
        Scene.Load();
        // With barrel 1's box collider off, a throw 2° off the aim flies until the game is over,
        // and barrel 1's component ends up disabled.
        Scene.Barrel(1).GetComponent<BoxCollider2D>().enabled = false;
        Scene.Throw(2f);
        Scene.Until(() => GameController.Instance.IsGameOver);
        Assert.False(Scene.Barrel(1).enabled);
    }
}
