using System;
using System.IO;
using System.Linq;
using CalsaLio.API;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics (singletons, PlayerPrefs, the SDK), as Unity does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the main scene as the start does: built by Play's scene code, driven by touches and frames.
/// </summary>
static class Scene
{
    public const float Frame = 1f / 60f;
    static int empty = -1;

    /// <summary>
    /// Loads the scene afresh with a stored best score; still barrels keep their place, so a throw
    /// lands where it is aimed.
    /// </summary>
    public static void Load(int best = 0, bool still = true, Action setup = null)
    {
        PlayerPrefs.DeleteAll();
        HApi.Gameplay.SetCurrentScore(best);
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(MainScene.Register());
        if (still)
        {
            ItemFactory.Instance.MovementPatterns.ForEach(p => p.MovementPoints.Clear());
        }
        setup?.Invoke();
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Loads a scene with nothing in it, for the parts that a test composes itself.
    /// </summary>
    public static void LoadEmpty()
    {
        if (empty < 0)
        {
            empty = SceneManager.AddScene(() => { });
        }
        SceneManager.LoadScene(empty);
    }

    public static Blob Blob
    {
        get { return GameController.Instance.Blob.GetComponent<Blob>(); }
    }

    public static Barrel Barrel(int id)
    {
        return BarrelController.Instance.Barrels[id];
    }

    public static Barrel Active
    {
        get { return BarrelController.Instance.ActiveBarrel; }
    }

    public static void Tap()
    {
        TouchController.Instance.Input.TouchAction();
        Engine.Frame(Frame);
    }

    /// <summary>
    /// Waits in the barrel, then turns it to the next one, off by the given degrees, and taps: a
    /// player's tap at that moment of the sway.
    /// </summary>
    public static void Throw(float offset = 0f, float wait = 0.5f)
    {
        Engine.Run(wait);
        var barrel = Active;
        var next = BarrelController.Instance.GetNextBarrel(barrel);
        var aim = DegreeHelper.DegreeBetween(barrel.transform.position, next.transform.position);
        barrel.transform.eulerAngles = new Vector3(0f, 0f, aim + offset);
        Tap();
    }

    /// <summary>
    /// Throws, then flies until the blob docks again or the run ends.
    /// </summary>
    public static void Catch(float wait = 0.5f, float offset = 0f)
    {
        var from = Active;
        Throw(offset, wait);
        Until(() => GameController.Instance.IsGameOver || (Active != null && Active != from));
    }

    /// <summary>
    /// Four catches: the sixth barrel, and its boss, are made.
    /// </summary>
    public static void ToBoss(float wait = 2f)
    {
        for (int i = 0; i < 4; i++)
        {
            Catch(wait);
        }
    }

    public static void Until(Func<bool> condition, float seconds = 10f)
    {
        for (float t = 0f; !condition(); t += Frame)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Frame(Frame);
        }
    }

    public static string Top
    {
        get
        {
            var top = GUIMessageManager.Instance.TopScreenMessage;
            return top.activeSelf ? top.GetComponent<TMPro.TextMeshProUGUI>().text : null;
        }
    }

    /// <summary>
    /// The texts of the barrel messages on screen, the one shown last (the highest) last.
    /// </summary>
    public static string[] Messages
    {
        get
        {
            return GUIMessageManager.Instance.GetComponentsInChildren<GUIMessage>()
                .OrderBy(m => m.transform.position.y)
                .Select(m => (m.MainText.text + " " + m.SecondaryText.text).Trim())
                .ToArray();
        }
    }

    public static string Message
    {
        get { return Messages.Last(); }
    }

    /// <summary>
    /// What the game writes while the action runs: its log and its sounds.
    /// </summary>
    public static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
