/*
 * Runs the game as a console loop. Main loads the main scene and lets it run for 0.78 seconds
 * through Settle. It then reads commands line by line, maps each to an engine step or an HApi host
 * call, and prints Status after every command that ran. Blank lines are skipped. Unknown commands
 * and a bad wait argument print a message but no status line. Status reads singletons and scene
 * searches at the moment it is called, so it shows what the last engine step left.
 */
using System;
using System.Globalization;
using System.Linq;
using CalsaLio.API;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the host's part. It loads the main scene, then reads one command a line and
/// prints a status line, the screen's stand-in, after each.
/// </summary>
public static class Program
{
    const string Help = "Commands: tap | wait S | pause | resume | continue | restart | dev [NAME]";

    public static void Main()
    {
        Console.WriteLine(Help);
        // Register adds the scene's build action on first use. The index it returns is the one
        // loaded.
        SceneManager.LoadScene(MainScene.Register());
        Settle();
        Console.WriteLine(Status());

        string line;
        // The loop ends at end of input, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            // The line is split into at most two parts, so everything after the command stays one
            // argument; for example "dev Add score" gives the name "Add score".
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "tap":
                    // The screen's touch area, then the frame the touch came in.
                    TouchController.Instance.Input.TouchAction();
                    // A single 1/60-second frame follows the touch.
                    Engine.Frame(1f / 60f);
                    break;
                case "wait":
                    // InvariantCulture makes "1.5" parse the same under any system locale. A
                    // missing or unparsable number prints usage, and continue skips the status
                    // line.
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    {
                        Console.WriteLine("wait takes seconds, e.g. wait 1.5");
                        continue;
                    }
                    Engine.Run(seconds);
                    break;
                case "pause":
                case "resume":
                    // Both commands share one call, passing true for pause and false for resume.
                    HApi.Gameplay.Pause(words[0] == "pause");
                    break;
                case "continue":
                    if (!HApi.Gameplay.Continue())
                    {
                        Console.WriteLine("No continue is offered: the run is not lost.");
                    }
                    break;
                case "restart":
                    // After a reload the scene settles again, so the status matches what a fresh
                    // start shows.
                    SceneController.ReloadMainScene();
                    Settle();
                    break;
                case "dev":
                    if (words.Length == 1)
                    {
                        foreach (var name in HApi.Development.Actions)
                        {
                            Console.WriteLine("  " + name);
                        }
                    }
                    else if (!HApi.Development.Run(words[1]))
                    {
                        Console.WriteLine("No developer action named \"" + words[1] + "\"; dev lists them.");
                    }
                    break;
                default:
                    Console.WriteLine(Help);
                    // continue skips the status line for unknown commands.
                    continue;
            }
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// The loaded scene runs a moment, as the start screen shows before the first touch: the blob
    /// docks and the first barrel's sway comes back onto the second barrel.
    /// </summary>
    static void Settle()
    {
        Engine.Run(0.78f);
    }

    public static string Status()
    {
        var blob = GameController.Instance.Blob.GetComponent<Blob>();
        // Game over takes precedence. Otherwise the blob is reported as docked or flying.
        var state = GameController.Instance.IsGameOver ? "dead" : blob.IsDocked ? "docked" : "flying";
        var lava = Object.FindObjectOfType<LavaController>();
        var top = GUIMessageManager.Instance.TopScreenMessage;
        // Of the messages under the GUI object, the highest on screen (largest world y) is
        // reported. LastOrDefault gives null when there are none.
        var message = GUIMessageManager.Instance.GetComponentsInChildren<GUIMessage>().OrderBy(m => m.transform.position.y).LastOrDefault();
        var map = Object.FindObjectOfType<LevelProgressMap>();

        var status = string.Format(CultureInfo.InvariantCulture,
            "[t {0:0.00}] score {1} (best {2}) stage {3} | blob {4} at ({5:0.0}, {6:0.0}) | barrels {7} | lava {8}",
            Time.timeSinceLevelLoad, Score.Instance.CurrentScore, HApi.Gameplay.GetBestScore(),
            LevelController.Instance.CurrentLevelNumber, state, blob.transform.position.x, blob.transform.position.y,
            Barrel.BarrelCount, lava == null ? "off" : lava.transform.GetChild(0).position.y.ToString("0.0", CultureInfo.InvariantCulture));
        var active = BarrelController.Instance.ActiveBarrel;
        var next = active == null ? null : BarrelController.Instance.GetNextBarrel(active);
        // Aim is reported only while docked and when there is a barrel after the active one.
        if (blob.IsDocked && next != null)
        {
            // Where the barrel points, against the way to the next barrel.
            var aim = DegreeHelper.DegreeBetween(active.transform.position, next.transform.position);
            // DeltaAngle gives the signed gap in (-180, 180]. For example, an aim of 90 and a
            // barrel z of 100 give +10 deg. The format shows a sign for positive and negative
            // values and plain 0 for zero.
            status += string.Format(CultureInfo.InvariantCulture, " | aim {0:+0;-0;0} deg", Mathf.DeltaAngle(aim, active.transform.eulerAngles.z));
        }
        if (map != null)
        {
            // Counts only dots directly under the map that lack DestroyItselfAfterDelay, which
            // leaves out exploding dots.
            status += " | map " + map.GetComponentsInChildren<GuiDot>().Count(d => d.transform.parent == map.transform && d.GetComponent<DestroyItselfAfterDelay>() == null) + " dots";
        }
        if (top.activeSelf)
        {
            status += " | top \"" + top.GetComponent<TMPro.TextMeshProUGUI>().text + "\"";
        }
        if (message != null)
        {
            status += " | message \"" + (message.MainText.text + " " + message.SecondaryText.text).Trim() + "\"";
        }
        if (Object.FindObjectOfType<Boss>() != null)
        {
            status += " | boss";
        }
        if (GUIMessageManager.Instance.BossFightMessage.activeSelf)
        {
            status += " | boss fight!";
        }
        if (Object.FindObjectOfType<MoveTowardsAndDie>() != null)
        {
            status += " | storm";
        }
        if (Object.FindObjectOfType<DestroyOnFirstTouch>() != null)
        {
            status += " | tap hint";
        }
        // A time scale of exactly 0 is reported as paused.
        if (Time.timeScale == 0f)
        {
            status += " | paused";
        }
        return status;
    }
}
