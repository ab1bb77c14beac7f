/*
 * Plays whole runs of the game through the Scene helper and the simulated Engine, and checks what
 * can be seen from outside: catches and throws, scoring and its messages, bosses and stages, lava,
 * game over, continue and restart, pause, and background colours. Each test opens with Scene.Load,
 * and TheBoss calls it again before each case. Time moves only through Engine.Run, Engine.Frame or
 * Scene.Until, so each assertion describes the state after a known amount of simulated time.
 * Destroyed objects are checked with == null, through Unity's overloaded operator, because the
 * reference itself stays set after destruction and Assert.Null would fail.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.API;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void StartOfARun()
    {
        Scene.Load();
        // Assert.Equal on a Vector3 goes through Equals, which compares each component exactly, so
        // the barrel must sit at exactly (-5, 10, 0). The blob is checked with ==, which only
        // needs a squared distance under 1e-10.
        Assert.Equal(new Vector3(-5f, 10f, 0f), Scene.Barrel(0).transform.position);
        Assert.True(Scene.Blob.IsDocked);
        Assert.Equal(Scene.Barrel(0), Scene.Active);
        Assert.True(Scene.Blob.transform.position == new Vector3(-5f, 10f, 0f));
        Assert.Contains("Toggle lava (current: True)", HApi.Development.Actions);
        Assert.False(GameController.Instance.GameHasStarted);
        // The true argument takes in inactive children as well, and exactly two of those texts
        // must have havePropertiesChanged false.
        var texts = GUIMessageManager.Instance.GetComponentsInChildren<TMPro.TextMeshPro>(true);
        Assert.Equal(2, texts.Count(t => !t.havePropertiesChanged));
    }

    [Fact]
    public void FirstTouchStartsTheGameAndThrows()
    {
        Scene.Load();
        Assert.False(Scene.Find<LevelProgressGUI>().transform.GetChild(0).gameObject.activeSelf);
        // One catch must start the game, remove the DestroyOnFirstTouch object and dock the blob
        // in barrel 1, with no top message left showing.
        Scene.Catch();
        Assert.True(GameController.Instance.GameHasStarted);
        Assert.Null(Scene.Find<DestroyOnFirstTouch>());
        Assert.Equal(Scene.Barrel(1), Scene.Active);
        Assert.True(Scene.Blob.IsDocked);
        Assert.Null(Scene.Top);
        Engine.Run(2f);
        // Two seconds on, the blob must still be at barrel 1's spot, (5, 20, 0) exactly.
        Assert.Equal(new Vector3(5f, 20f, 0f), Scene.Blob.transform.position);
        var map = Scene.Find<LevelProgressMap>();
        // Dots that carry DestroyItselfAfterDelay are left out of the count, so exactly six dots
        // must remain. The first takes scheme 0's secondary colour and the last stays white.
        var dots = map.GetComponentsInChildren<GuiDot>().Where(d => d.GetComponent<DestroyItselfAfterDelay>() == null).ToArray();
        Assert.Equal(6, dots.Length);
        Assert.True(dots[0].transform.GetChild(0).GetComponent<Image>().color == map.ColorSchemes[0].SecondaryColor);
        Assert.True(dots[5].transform.GetChild(0).GetComponent<Image>().color == Color.white);

        // The last dot is big and warns of the boss at the level's end.
        Assert.Single(map.GetComponentsInChildren<TMPro.TextMeshProUGUI>());
    }

    [Fact]
    public void ScoringAndItsMessages()
    {
        Scene.Load(best: 2);
        // Bosses are turned off so that no boss bonus enters the totals traced below; these six
        // catches would otherwise reach the boss.
        Settings.Instance.SuperSlimeCustomConfig.BossFightsEnabled = false;

        // Slow and straight: perfect.
        Scene.Catch(2f);
        Assert.Equal(2, Score.Instance.CurrentScore);
        Assert.Equal("PERFECT! +2", Scene.Message);

        // Slow and a little off: the default score, and the stored best is beaten.
        Scene.Catch(2f, 1.6f);
        Assert.Equal(3, Score.Instance.CurrentScore);
        Assert.Equal("+1", Scene.Message);
        Assert.Equal("NEW RECORD!", Scene.Top);

        // Within two seconds: fast, no bonus and no message.
        Scene.Catch(0.6f);
        // The fast shot takes the total from 3 to 5, a gain of 2, with no message.
        Assert.Equal(Score.ScoreModifier.FastShot, Score.Instance.LastScoreModifier);
        Assert.Equal(5, Score.Instance.CurrentScore);

        // Within one second: ultra fast, with a bonus that grows along the chain.
        Scene.Catch(0.25f);
        Assert.Equal("FAST SHOT!", Scene.Top);
        Assert.Equal("PERFECT! +3", Scene.Message);
        // One ultra-fast catch is not yet a chain; a second one in a row must make IsChain true.
        Assert.False(Score.Instance.IsChain);
        Scene.Catch(0.25f, 1.6f);
        Assert.True(Score.Instance.IsChain);
        Assert.Equal("+3", Scene.Message);
        // The running total is 2, 3, 5, 8, then 11: each ultra-fast catch adds 3.
        Assert.Equal(11, Score.Instance.CurrentScore);
        var storm = Scene.Find<MoveTowardsAndDie>();
        var previous = Scene.Barrel(Scene.Active.BarrelId - 1).transform.position;
        var distance = Vector3.Distance(storm.transform.position, previous);
        Engine.Run(0.2f);
        // In 0.2 s the storm must move more than 5 units closer to the barrel before the active
        // one, and it must be destroyed within a further 0.5 s.
        Assert.True(Vector3.Distance(storm.transform.position, previous) < distance - 5f);
        Engine.Run(0.5f);
        Assert.True(storm == null);

        // Well off the aim: the lucky trigger, still caught.
        Scene.Catch(2f, 3.6f);
        Assert.Equal("LUCKY! +1", Scene.Message);
        // The lucky +1 takes 11 to 12, which is now the stored best, above the best of 2 given to
        // Load.
        Assert.Equal(12, HApi.Gameplay.GetBestScore());
    }

    [Fact]
    public void LevelsBringBossesStagesAndMovingBarrels()
    {
        var horizontal = new List<MovementPattern.Pattern> { MovementPattern.Pattern.Horizontal };
        // still: false lets the barrels move, and the setup callback leaves scheme 1 with a single
        // horizontal pattern.
        Scene.Load(still: false, setup: () => LevelController.Instance.LevelConfig.LevelSchemes[1].Patterns = horizontal);

        // The right-side barrel takes the pattern mirrored: right first, then back left.
        var right = Scene.Barrel(1);
        Assert.Equal(6f, right.BarrelMovement.MovementPoints[0].x);
        Assert.Equal(3f, right.BarrelMovement.MovementPoints[0].z);
        // The test waits until the barrel reaches x = 6. Half a second later it must have turned
        // back below 5.9.
        Scene.Until(() => right.transform.position.x >= 6f);
        Engine.Run(0.5f);
        Assert.True(right.transform.position.x < 5.9f);

        // The sixth barrel comes with a boss between it and the fifth.
        Scene.ToBoss(0.6f);
        var boss = Scene.Find<Boss>();
        Assert.True(Scene.Barrel(5).BossBarrel);
        // The boss must sit midway between barrels 4 and 5, checked with the tolerant ==.
        Assert.True(boss.transform.position == (Scene.Barrel(4).transform.position + Scene.Barrel(5).transform.position) / 2f);
        Assert.True(GUIMessageManager.Instance.BossFightMessage.activeSelf);
        Engine.Run(0.5f);
        // Half a second into the fight, barrel 4's swing limit must be under 25 degrees.
        Assert.True(Scene.Barrel(4).BarrelMovement.RotationMaxAngle < 25f);

        // Flying past it scores the boss's worth.
        var score = Score.Instance.CurrentScore;
        Scene.Catch(0.6f);
        Assert.Contains("GREAT! +10", Scene.Messages);
        // The total must gain the boss's 10 plus the catch's own score, which is read back from
        // LastScore.
        Assert.Equal(score + 10 + Score.Instance.LastScore, Score.Instance.CurrentScore);

        // The seventh barrel starts stage 2, with the scheme's scale and angle and a new map.
        Assert.Equal(2, LevelController.Instance.CurrentLevelNumber);
        Assert.Equal("Stage 2", Scene.Top);
        Assert.NotNull(Scene.Find<LevelProgressFadeOut>());
        Engine.Run(2f);
        // After two seconds the boss and the fade-out are gone. Barrel 6, the first of stage 2,
        // must be scaled by 0.9 on every axis and swing up to 35 degrees.
        Assert.True(boss == null);
        Assert.Null(Scene.Find<LevelProgressFadeOut>());
        Assert.True(Scene.Barrel(6).transform.localScale == Vector3.one * 0.9f);
        Assert.Equal(35f, Scene.Barrel(6).BarrelMovement.RotationMaxAngle);
    }

    [Fact]
    public void TheBoss()
    {
        // A chain through its core destroys it there, before the blob leaves its area.
        Scene.Load();
        Scene.Catch(2f);
        Scene.Catch(2f);
        Scene.Catch(0.25f);
        Scene.Catch(0.25f);
        var boss = Scene.Find<Boss>();
        Scene.Throw(0f, 0.25f);
        // The test treats the boss's movement being switched off as the moment it is destroyed.
        // The blob must then be within 1 unit of the boss.
        Scene.Until(() => !boss.GetComponent<BossMovement>().enabled);
        Assert.True(Vector3.Distance(Scene.Blob.transform.position, boss.transform.position) < 1f);
        Assert.Contains("GREAT! +10", Scene.Messages);
        Engine.Run(2f);
        Assert.True(boss == null);
        // The cast makes == use Unity's destroyed check. Every handler still on OnGameOver must
        // therefore belong to a live object, so the destroyed boss must have left none behind.
        Assert.All(GameController.Instance.OnGameOver.GetInvocationList(), d => Assert.True((UnityEngine.Object)d.Target != null));

        // Its border ends the run.
        Scene.Load();
        Scene.ToBoss();
        var score = Score.Instance.CurrentScore;
        Scene.Throw(6.5f);
        Scene.Until(() => GameController.Instance.IsGameOver);
        // After one more frame the boss must be gone, and the score must be unchanged from before
        // the throw.
        Engine.Frame(Scene.Frame);
        Assert.True(Scene.Find<Boss>() == null);
        Assert.Equal(score, Score.Instance.CurrentScore);

        // None comes when the config turns bosses off.
        Scene.Load(setup: () => Settings.Instance.SuperSlimeCustomConfig.BossFightsEnabled = false);
        Scene.ToBoss();
        Assert.Null(Scene.Find<Boss>());

        // Any other body striking a border ends it too, and the boss leaves no game-over handler.
        Scene.Load();
        Scene.ToBoss();
        // A plain body with no gravity, placed on the boss border, must end the run within one
        // frame.
        var rock = new GameObject("Rock", typeof(Rigidbody2D), typeof(CircleCollider2D));
        rock.GetComponent<Rigidbody2D>().gravityScale = 0f;
        rock.transform.position = Scene.Find<BossBorder>().transform.position;
        Engine.Frame(Scene.Frame);
        Assert.True(GameController.Instance.IsGameOver);
        Assert.True(Scene.Find<Boss>() == null);
        Assert.All(GameController.Instance.OnGameOver.GetInvocationList(), d => Assert.True((UnityEngine.Object)d.Target != null));
    }

    [Fact]
    public void LavaRisesAfterTheThirdBarrelAndEndsTheRun()
    {
        Scene.Load();
        var lava = Scene.Find<LavaMovement>();
        Assert.False(lava.enabled);
        Scene.Catch();
        Assert.True(lava.enabled);
        // The lava stays off until the first catch. After that, the run must end within 60
        // simulated seconds, with the dead face showing.
        Scene.Until(() => GameController.Instance.IsGameOver, 60f);
        Assert.True(Scene.Blob.FaceDead.activeSelf);

        // The developer action turns it off and stores the choice.
        HApi.Development.Run("Toggle lava (current: True)");
        Assert.False(Settings.Instance.UseLava);
        // GetInt is given a default of 1, so this passes only if 0 was actually stored under
        // LavaEnabled.
        Assert.Equal(0, PlayerPrefs.GetInt("LavaEnabled", 1));
        // The action's name carries the current value, so after the toggle only the name with
        // False is listed.
        Assert.Contains("Toggle lava (current: False)", HApi.Development.Actions);
        Assert.DoesNotContain("Toggle lava (current: True)", HApi.Development.Actions);
    }

    [Fact]
    public void GameOverContinueAndRestart()
    {
        Scene.Load(best: 1);
        Scene.Catch(2f);
        // Scene.Output collects the text written while the action runs. A catch aimed 15 off must
        // kill the blob and play the Kill sound.
        Assert.Contains("[sound] Kill", Scene.Output(() => Scene.Catch(2f, 15f)));
        Assert.True(GameController.Instance.IsGameOver);
        Assert.False(Scene.Blob.GetComponent<CircleCollider2D>().enabled);
        // Barrel 2, the last one the blob reached, must have its movement stopped.
        Assert.False(Scene.Barrel(2).BarrelMovement.enabled);
        Assert.Null(Scene.Find<DisableOnGameOver>());

        // Touches are ignored while dead.
        var position = Scene.Blob.transform.position;
        Scene.Tap();
        Engine.Run(0.5f);
        // Half a second after a tap, the dead blob must not have moved.
        Assert.True(Scene.Blob.transform.position == position);

        // Continue revives the blob at the last barrel, which catches it.
        Assert.True(HApi.Gameplay.Continue());
        Scene.Until(() => Scene.Blob.IsDocked);
        Assert.Equal(Scene.Barrel(2), Scene.Active);
        Assert.False(GameController.Instance.IsGameOver);
        Assert.False(Scene.Blob.FaceDead.activeSelf);
        // A second Continue in the same run must return false.
        Assert.False(HApi.Gameplay.Continue());

        // Restart starts afresh and keeps the best.
        var best = HApi.Gameplay.GetBestScore();
        var old = GameController.Instance;
        SceneController.ReloadMainScene();
        Engine.Run(0.5f);
        // After the reload the old controller must be destroyed. The new run starts at score 0
        // with two barrels, and the best score is kept.
        Assert.True(old == null);
        Assert.Equal(0, Score.Instance.CurrentScore);
        Assert.Equal(2, Barrel.BarrelCount);
        Assert.Equal(best, HApi.Gameplay.GetBestScore());
        // Catches go on until the score passes the kept best, which must show NEW RECORD. The loop
        // ends only if catches keep adding points.
        while (Score.Instance.CurrentScore <= best)
        {
            Scene.Catch(2f);
        }
        Assert.Equal("NEW RECORD!", Scene.Top);
    }

    [Fact]
    public void PauseAndResume()
    {
        Scene.Load();
        HApi.Gameplay.Pause(true);
        Assert.Equal(0f, Time.timeScale);
        var time = Time.timeSinceLevelLoad;
        Scene.Tap();
        Engine.Run(1f);
        // With timeScale at 0, a second of Engine.Run must not move timeSinceLevelLoad, and the
        // tap must not start the game.
        Assert.Equal(time, Time.timeSinceLevelLoad);
        Assert.False(GameController.Instance.GameHasStarted);

        HApi.Gameplay.Pause(false);
        Assert.Equal(1f, Time.timeScale);
        Scene.Catch();
        Assert.Equal(Scene.Barrel(1), Scene.Active);
    }

    [Fact]
    public void BackgroundColourSweep()
    {
        Scene.Load();
        var toggler = Scene.Find<BackgroundToggler>();
        var next = toggler.ColorSchemes[1];
        Assert.False(toggler.Circle.activeSelf);
        toggler.NextBackground();
        // NextBackground shows the sweep circle. Within 3 s it must hide the circle again, with
        // the camera, the material and the backdrop on scheme 1's colours.
        Assert.True(toggler.Circle.activeSelf);
        Engine.Run(3f);
        Assert.False(toggler.Circle.activeSelf);
        Assert.True(Camera.main.backgroundColor == next.PrimaryColor);
        Assert.True(toggler.MacekMaterial.color == next.SecondaryColor);
        Assert.True(toggler.PrimaryBackground.color.a > 0.99f);

        // A new colour given mid-fade wins.
        var red = new Color(1f, 0f, 0f);
        CameraController.Instance.CameraColor.SetColor(new Color(0f, 0f, 1f));
        Engine.Frame(Scene.Frame);
        CameraController.Instance.CameraColor.SetColor(red);
        Engine.Run(3f);
        // Blue is set, one frame passes, then red, and the last call must win. The three-argument
        // red has alpha 1, yet the camera is expected to end at red with alpha 0.
        Assert.True(Camera.main.backgroundColor == new Color(1f, 0f, 0f, 0f));
    }

    [Fact]
    public void EffectsOfACatchAndAThrow()
    {
        Scene.Load();
        var sounds = Scene.Output(() => Scene.Catch(2f));
        Assert.Contains("[sound] BarrelIn", sounds);
        Assert.Contains("[sound] PerfectShot", sounds);
        var barrel = Scene.Active;
        var body = barrel.AnimateRecoil.transform;
        // Right after the catch the barrel body recoils below its rest height. Half a second later
        // it must be back at zero, with the splash stopped.
        Assert.True(body.localPosition.y < 0f);
        Assert.True(barrel.GetComponentInChildren<GlowManager>().GlowStars.activeSelf);
        Assert.True(barrel.GetComponentInChildren<EdgeSplash>().ParticlesIn[0].isPlaying);
        Assert.True(barrel.GetComponentInChildren<Water>(true).gameObject.activeSelf);
        Assert.All(barrel.CollidersOuter, c => Assert.False(c.enabled));
        Assert.Contains(Scene.Blob.GetComponentInChildren<Animator>().CurrentState, Scene.Blob.GetComponentInChildren<BlobFace>().PerfectAnimations);
        Assert.False(Scene.Blob.Body.gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.True(body.localPosition == Vector3.zero);
        Assert.False(barrel.GetComponentInChildren<EdgeSplash>().ParticlesIn[0].isPlaying);

        // The backdrop reaches the top of the view over the new height, its bottom kept.
        var backdrop = Scene.Find<BackgroundController>().GetComponent<SpriteRenderer>();
        // The expected top is 32 (20 plus 12) and the bottom -20. Each is taken from the centre
        // plus or minus half the sprite height and checked to 3 decimal places.
        Assert.Equal(20f + 12f, backdrop.transform.position.y + backdrop.size.y / 2f, 3);
        Assert.Equal(-20f, backdrop.transform.position.y - backdrop.size.y / 2f, 3);

        Assert.Contains("[sound] BarrelOut", Scene.Output(() => Scene.Throw()));
        Assert.True(barrel.GetComponentInChildren<EdgeSplash>().ParticlesOut[0].isPlaying);
        Assert.False(barrel.GetComponentInChildren<Water>(true).gameObject.activeSelf);
        Assert.True(Scene.Blob.Body.gameObject.activeSelf);
        Assert.All(Scene.Blob.GetComponentsInChildren<Macek>(), m => Assert.True(m.IsExpanding));
        Engine.Run(2f);
        // Two seconds after the throw the body sprite must be fully transparent, and one second
        // later the barrel must be destroyed.
        Assert.Equal(0f, body.GetComponent<SpriteRenderer>().color.a);
        Engine.Run(1f);
        Assert.True(barrel == null);
    }
}
