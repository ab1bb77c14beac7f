/*
 * Exercises individual game and library parts in an otherwise empty scene: the window stack and
 * its fade, tween samples, axis movement, Cinemachine math and track helpers, list loopers, vector
 * and canvas helpers, device scale and the GUI message label. Each test calls Scene.LoadEmpty,
 * builds its objects by hand and advances time with Engine.Run. Global values a test changes, such
 * as Time.timeScale, input axes and display density, are put back in finally blocks, so a failed
 * assertion does not leak them into the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Windows;
using Cinemachine;
using Cinemachine.Timeline;
using Cinemachine.Utility;
using DeviseDisplay;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// An empty Window subtype, so that Hide&lt;OtherWindow&gt;() can be checked to remove only
    /// windows of this type and leave plain Window instances.
    /// </summary>
    public class OtherWindow : Window
    {
    }

    /// <summary>
    /// Adds a CanvasGroup alongside T, because the test later reads the window's CanvasGroup
    /// interactable and blocksRaycasts flags.
    /// </summary>
    static T MakeWindow<T>(string name) where T : Window
    {
        return new GameObject(name, typeof(CanvasGroup), typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Compares by distance with a 0.05 tolerance, since positions reached by frame-stepped tweens
    /// do not land exactly on the expected value.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.05f, $"expected {expected.x},{expected.y},{expected.z} got {actual.x},{actual.y},{actual.z}");
    }

    /// <summary>
    /// ToList makes each pull run exactly once and in order, so the list shows the sequence a
    /// looper yields over count calls.
    /// </summary>
    static List<T> Pulls<T>(Func<T> pull, int count)
    {
        return Enumerable.Range(0, count).Select(_ => pull()).ToList();
    }

    [Fact]
    public void WindowStackShowsHidesAndPlacesTheFade()
    {
        Scene.LoadEmpty();
        var canvas = new GameObject("Canvas", typeof(WindowCanvas)).GetComponent<WindowCanvas>();
        canvas.WindowParent = new GameObject("Windows").transform;
        var fade = new GameObject("Fade", typeof(WindowFade)).GetComponent<WindowFade>();
        fade.transform.SetParent(canvas.WindowParent);
        // The model is created after the canvas and the fade exist, and Init leaves the fade
        // inactive while no window is shown.
        IWindowModel model = new WindowModel();
        model.Init();
        Assert.False(fade.gameObject.activeSelf);

        var a = MakeWindow<Window>("A");
        var b = MakeWindow<Window>("B");
        var c = MakeWindow<Window>("C");
        model.Show(a);
        model.Show(b);
        // Shown windows are moved under model.WindowsParent, and the most recently shown window is
        // the top.
        Assert.Same(model.WindowsParent, b.transform.parent);
        Assert.Equal(b, model.GetTop());
        Assert.True(fade.gameObject.activeSelf);
        // The fade is kept one sibling index below the top window, so it lies directly beneath it
        // in draw order.
        Assert.Equal(b.transform.GetSiblingIndex() - 1, fade.transform.GetSiblingIndex());

        // The delay is realtime: it passes while the game is paused.
        Time.timeScale = 0f;
        try
        {
            // A 0.5 s delay keeps c inactive and b on top; running 0.6 s passes the delay, so c
            // then becomes active and the top.
            model.Show(c, 0.5f);
            Assert.False(c.gameObject.activeSelf);
            Assert.Equal(b, model.GetTop());
            Engine.Run(0.6f);
            Assert.True(c.gameObject.activeSelf);
            Assert.Equal(c, model.GetTop());
        }
        finally
        {
            // Restored in finally so a failed assertion does not leave time frozen for the tests
            // that follow.
            Time.timeScale = 1f;
        }

        // b becomes the top at once and the fade moves under it, but c is destroyed only after its
        // hide finishes: it still exists at 0.1 s and compares equal to null by 0.3 s.
        model.HideTopWindow();
        Assert.Equal(b, model.GetTop());
        Assert.Equal(b.transform.GetSiblingIndex() - 1, fade.transform.GetSiblingIndex());
        Engine.Run(0.1f);
        Assert.True(c != null);
        Engine.Run(0.2f);
        Assert.True(c == null);

        // Clicking the fade hides the top window b, so a becomes the top and the fade moves under
        // a.
        fade.Click();
        Assert.Equal(a, model.GetTop());
        Assert.Equal(a.transform.GetSiblingIndex() - 1, fade.transform.GetSiblingIndex());

        // Kept, but its input is off once it has faded.
        model.Hide(a, false);
        // With no window left the top is null and the fade is switched off; after 0.3 s b, hidden
        // by the click, is gone while the kept a remains.
        Assert.Null(model.GetTop());
        Assert.False(fade.gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.True(a != null && b == null);
        Assert.False(a.CanvasGroup.interactable);
        Assert.False(a.CanvasGroup.blocksRaycasts);

        // Showing a kept window again turns its CanvasGroup input back on.
        model.Show(a);
        Assert.True(a.CanvasGroup.interactable && a.CanvasGroup.blocksRaycasts);

        var x = MakeWindow<OtherWindow>("X");
        var y = MakeWindow<OtherWindow>("Y");
        var z = MakeWindow<Window>("Z");
        model.Show(z);
        model.Show(x);
        model.Show(y);
        // Only x and y are hidden, so z becomes the top even though y was shown last.
        model.Hide<OtherWindow>();
        Assert.Equal(z, model.GetTop());
        // Hide() with no arguments clears every remaining window, including the reused a, and all
        // of them are destroyed after 0.3 s.
        model.Hide();
        Assert.Null(model.GetTop());
        Assert.False(fade.gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.True(a == null && x == null && y == null && z == null);
    }

    [Fact]
    public void TweenSamplesMoveAndLoop()
    {
        Scene.LoadEmpty();
        var cubeA = new GameObject("A").transform;
        var cubeB = new GameObject("B").transform;
        cubeA.position = new Vector3(1f, 0f, 0f);
        cubeB.position = new Vector3(0f, 1f, 5f);
        var target = new GameObject("Target").transform;
        target.position = new Vector3(1f, 0f, 0f);
        var samples = new GameObject("Samples");
        // Kept inactive while the fields are assigned, so Basics and Sequences only start once
        // cubeA, cubeB and target are set.
        samples.SetActive(false);
        var basics = samples.AddComponent<Basics>();
        basics.cubeA = cubeA;
        basics.cubeB = cubeB;
        samples.AddComponent<Sequences>().target = target;
        samples.SetActive(true);

        Engine.Run(1f);
        // After 1 s both cubes have moved by (-2, 2, 0) from their starting points, and the target
        // is at (3, 2, 0), turned 135° about y, with its scale still 1.
        Near(new Vector3(-1f, 2f, 0f), cubeA.position);
        Near(new Vector3(-2f, 3f, 5f), cubeB.position);
        Near(new Vector3(3f, 2f, 0f), target.position);
        Near(new Vector3(0f, 135f, 0f), target.eulerAngles);
        Near(Vector3.one, target.localScale);

        Engine.Run(1f);
        // At 2 s both cubes are back at their starting points, while the target has reached (5, 2,
        // 0) with its scale squashed to (1, 0.2, 1).
        Near(new Vector3(1f, 0f, 0f), cubeA.position);
        Near(new Vector3(0f, 1f, 5f), cubeB.position);
        Near(new Vector3(5f, 2f, 0f), target.position);
        Near(new Vector3(1f, 0.2f, 1f), target.localScale);

        // Back, then forward again: the third loop is halfway at 5 s.
        Engine.Run(3f);
        Near(new Vector3(-1f, 2f, 0f), cubeA.position);
        Near(new Vector3(3f, 2f, 0f), target.position);

        // Four loops end at the start; the cubes go on.
        Engine.Run(4f);
        Near(new Vector3(-1f, 2f, 0f), cubeA.position);
        Near(new Vector3(1f, 0f, 0f), target.position);
        Near(Vector3.zero, target.eulerAngles);
        Near(Vector3.one, target.localScale);
    }

    [Fact]
    public void BasicMovementFollowsTheAxes()
    {
        Scene.LoadEmpty();
        var mover = new GameObject("Mover", typeof(BasicMovement));
        // With Horizontal held at 1 and Vertical at -0.5 for 1 s, the mover ends at (5, -2.5, 0).
        // That is 5 units per second on each axis: 1·5 = 5 and -0.5·5 = -2.5.
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", -0.5f);
        try
        {
            Engine.Run(1f);
        }
        finally
        {
            // The axes are zeroed in finally so later tests do not inherit held input.
            Input.SetAxis("Horizontal", 0f);
            Input.SetAxis("Vertical", 0f);
        }
        Near(new Vector3(5f, -2.5f, 0f), mover.transform.position);
    }

    [Fact]
    public void CinemachineRotationsRectsAndTrackMixer()
    {
        Scene.LoadEmpty();

        // Pitch and heading go halfway, the heading the short way round, and no roll appears.
        var slerp = UnityQuaternionExtensions.SlerpWithReferenceUp(Quaternion.Euler(60f, 30f, 0f), Quaternion.Euler(-30f, -120f, 0f), 0.5f, Vector3.up);
        Assert.True(slerp == Quaternion.Euler(15f, -45f, 0f));
        var lookingUp = Quaternion.Euler(-90f, 0f, 0f);
        var other = Quaternion.Euler(0f, 90f, 30f);
        // Here the start looks straight up along the reference up, and the result is expected to
        // match a plain Quaternion.Slerp.
        Assert.Equal(Quaternion.Slerp(lookingUp, other, 0.3f), UnityQuaternionExtensions.SlerpWithReferenceUp(lookingUp, other, 0.3f, Vector3.up));

        var orient = Quaternion.Euler(10f, 20f, 0f);
        var direction = new Vector3(1f, 0.5f, -2f).normalized;
        // A round trip: applying the rotation found for direction to orient must point the
        // camera's forward along direction.
        var rotation = orient.GetCameraRotationToTarget(direction, Vector3.up);
        Near(direction, orient.ApplyCameraRotation(rotation, Vector3.up) * Vector3.forward);

        // (1, 2, 2, 4) has length √25 = 5, giving (0.2, 0.4, 0.4, 0.8). Rounding to 5 places
        // absorbs float error.
        var normalized = new Quaternion(1f, 2f, 2f, 4f).Normalized();
        Assert.Equal(new[] { 0.2f, 0.4f, 0.4f, 0.8f }, new[] { normalized.x, normalized.y, normalized.z, normalized.w }.Select(v => MathF.Round(v, 5)));

        // Each side grows by the given amount: xMin 0 → -2, yMin 0 → -1, width 10 + 2·2 = 14,
        // height 4 + 2·1 = 6.
        var rect = new Rect(0f, 0f, 10f, 4f).Inflated(new Vector2(2f, 1f));
        Assert.Equal(new[] { -2f, -1f, 14f, 6f }, new[] { rect.xMin, rect.yMin, rect.width, rect.height });

        var camera = new GameObject("Close Up", typeof(CinemachineVirtualCameraBase)).GetComponent<CinemachineVirtualCameraBase>();
        var director = new PlayableDirector();
        // Only "close" is bound on the director, so the clip named "missing" cannot resolve its
        // camera.
        director.SetReferenceValue("close", camera);
        var track = ScriptableObject.CreateInstance<CinemachineTrack>();
        var resolved = track.CreateClip<CinemachineShot>();
        ((CinemachineShot)resolved.asset).VirtualCamera.exposedName = "close";
        var unresolved = track.CreateClip<CinemachineShot>();
        ((CinemachineShot)unresolved.asset).VirtualCamera.exposedName = "missing";
        var mixer = track.CreateTrackMixer(PlayableGraph.Create(director), null, 3);
        // A resolved clip takes the camera GameObject's name, and an unresolved one falls back to
        // the shot type name.
        Assert.Equal("Close Up", resolved.displayName);
        Assert.Equal("CinemachineShot", unresolved.displayName);
        // The mixer has the requested 3 inputs and uses a CinemachineMixer behaviour.
        Assert.Equal(3, mixer.InputCount);
        Assert.IsType<CinemachineMixer>(mixer.Behaviour);
    }

    [Fact]
    public void HelpersLoopMeasureAndMap()
    {
        Scene.LoadEmpty();
        var items = new List<int> { 0, 1, 2 };
        // PingPong turns at each end without repeating the end item, giving 0,1,2,1,0,1. Continous
        // wraps back to 0, and OneWayForward keeps returning the last item.
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, Pulls(new ListLooper<int>(items, ListLooper<int>.LoopType.PingPong).Pull, 6));
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Pulls(new ListLooper<int>(items, ListLooper<int>.LoopType.Continous).Pull, 5));
        Assert.Equal(new[] { 0, 1, 2, 2, 2 }, Pulls(new ListLooper<int>(items, ListLooper<int>.LoopType.OneWayForward).Pull, 5));

        // LinkedLister ping-pongs the same way, repeats a lone item, and throws UnityException on
        // an empty list at construction.
        Assert.Equal(new[] { 1, 2, 3, 2, 1, 2 }, Pulls(new LinkedLister<int>(new LinkedList<int>(new[] { 1, 2, 3 })).Pull, 6));
        Assert.Equal(new[] { 7, 7, 7 }, Pulls(new LinkedLister<int>(new LinkedList<int>(new[] { 7 })).Pull, 3));
        Assert.Throws<UnityException>(() => new LinkedLister<int>(new LinkedList<int>()));

        // Angles are measured from straight up: up is 0°, up-left is 45° and up-right is -45°.
        Assert.Equal(0f, DegreeHelper.DegreeBetween(Vector3.zero, Vector3.up), 3);
        Assert.Equal(45f, DegreeHelper.DegreeBetween(Vector3.zero, new Vector3(-1f, 1f, 0f)), 3);
        Assert.Equal(-45f, DegreeHelper.DegreeBetween(Vector3.zero, new Vector3(1f, 1f, 0f)), 3);

        Assert.Equal(new Vector3(2f, 3f, 3f), VectorHelper.AddVector(new Vector3(1f, 2f, 3f), Vector2.one));
        var points = new List<Vector3> { new Vector3(2f, 3f, 1f), new Vector3(0f, 1f, 5f), new Vector3(1f, 2f, 0f) };
        // The list is changed in place and returned. With -1 the x of (2, 3, 1) becomes -2, and y
        // and z stay the same.
        Assert.Same(points, VectorHelper.MirrorVectorsOnX(points, -1f));
        Assert.Equal(new Vector3(-2f, 3f, 1f), points[0]);
        Assert.Same(points, VectorHelper.AddVectorToAllListItems(points, new Vector3(1f, 1f, 1f)));
        Assert.Equal(new[] { new Vector3(-1f, 4f, 2f), new Vector3(1f, 2f, 6f), new Vector3(0f, 3f, 1f) }, points);
        // The mean of the points: x (-1+1+0)/3 = 0, y (4+2+3)/3 = 3, z (2+6+1)/3 = 3. An empty
        // list gives zero in both the 3D and 2D overloads.
        Assert.Equal(new Vector3(0f, 3f, 3f), VectorHelper.GetCenterOfWeight(points));
        Assert.Equal(Vector3.zero, VectorHelper.GetCenterOfWeight(new List<Vector3>()));
        Assert.Equal(new Vector2(1f, 2f), VectorHelper.GetCenterOfWeight(new List<Vector2> { Vector2.zero, new Vector2(2f, 4f) }));
        Assert.Equal(Vector2.zero, VectorHelper.GetCenterOfWeight(new List<Vector2>()));

        // A view of 5 x 10 world units around (10,5) on an 800 x 1600 canvas.
        var view = new GameObject("Main Camera", typeof(Camera));
        // The MainCamera tag is what lets the helper find this camera as the main one.
        view.tag = "MainCamera";
        view.transform.position = new Vector3(10f, 5f, -10f);
        view.GetComponent<Camera>().aspect = 0.5f;
        var canvas = (RectTransform)new GameObject("Canvas", typeof(RectTransform)).transform;
        canvas.sizeDelta = new Vector2(800f, 1600f);
        // The camera centre maps to the canvas origin. Half the view width, 2.5 units, maps to
        // half the canvas width, 400, and half the view height, 5 units down, maps to -800.
        Assert.True(CanvasHelper.WorldToCanvas(new Vector2(10f, 5f), canvas) == Vector2.zero);
        Assert.True(CanvasHelper.WorldToCanvas(new Vector2(12.5f, 5f), canvas) == new Vector2(400f, 0f));
        Assert.True(CanvasHelper.WorldToCanvas(new Vector2(10f, 0f), canvas) == new Vector2(0f, -800f));
    }

    [Fact]
    public void DeviceScaleTapjoyIdAndGuiMessage()
    {
        Scene.LoadEmpty();
        // ScaleFactor reports the Android density as set, and the density is reset in finally.
        DisplayMetricsAndroid.Density = 2.5f;
        try
        {
            Assert.Equal(2.5f, DeviceDisplay.ScaleFactor);
        }
        finally
        {
            DisplayMetricsAndroid.Density = 1f;
        }

        Assert.Equal(string.Empty, new TapjoyCallbacksSample().GetFyberUserId());

        var gui = new GameObject("GUI");
        // Inactive while LblMessage is assigned, so the controller finds its label on start. The
        // label begins disabled, and ShowMessage on the static Instance enables it and sets its
        // text.
        gui.SetActive(false);
        var label = new GameObject("Label", typeof(Text)).GetComponent<Text>();
        gui.AddComponent<GUIController>().LblMessage = label;
        gui.SetActive(true);
        Assert.False(label.enabled);
        GUIController.Instance.ShowMessage("Hello");
        Assert.True(label.enabled);
        Assert.Equal("Hello", label.text);
    }
}
