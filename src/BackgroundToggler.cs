/*
 * Switches the game's colour scheme by growing a circle in the next scheme's primary colour from
 * just below the active barrel. Awake gathers components and hides the circle, and Start applies
 * the first scheme from the looping feed at once, with no animation. Each NextBackground call
 * pulls the next scheme and runs ResizeCircle, which fades the primary background while the circle
 * scales up. Only when the circle reaches its target scale are the camera and material colours
 * set; then the circle is reset and hidden and the BackgroundMacki object is restarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundToggler : MonoBehaviour
{
    [Header("Circle")]
    public GameObject Circle;
    public float ScaleSpeed = 10f;
    /// <summary>
    /// ResizeCircle loops until the scale equals this value exactly, which MoveTowards reaches
    /// because it returns the target once within one step.
    /// </summary>
    public Vector3 CircleTargetScale = new Vector3(500, 500, 0);
    public Material MacekMaterial;
    
    
    [Header("Background")]
    public SpriteRenderer PrimaryBackground;
    
    [Header("Presets")]
    public List<ColorScheme> ColorSchemes;


    private ColorSmoothSwitcher primaryBackgroundColorSwitcher;
    private RectTransform canvasRect;
    private RectTransform circleTransform;
    private SpriteRenderer circleSpriteRenderer;

    private ListLooper<ColorScheme> colorSchemeFeed;
    private ColorScheme currentColorScheme;

    private BackgroundMacki backgroundMacki;

    private void Awake()
    {
        primaryBackgroundColorSwitcher = PrimaryBackground.gameObject.GetComponent<ColorSmoothSwitcher>();
        
        backgroundMacki = gameObject.GetComponentInChildren<BackgroundMacki>();

        colorSchemeFeed = new ListLooper<ColorScheme>(ColorSchemes, ListLooper<ColorScheme>.LoopType.Continous);
        canvasRect = gameObject.GetComponentInParent<Canvas>().gameObject.GetComponent<RectTransform>();
        circleTransform = Circle.GetComponent<RectTransform>();
        circleSpriteRenderer = Circle.GetComponent<SpriteRenderer>();

        Circle.SetActive(false);
    }

    private void Start()
    {
        // The first scheme is applied to the camera, background and material straight away, so the
        // scene starts fully coloured.
        currentColorScheme = colorSchemeFeed.Pull();
        Camera.main.backgroundColor = currentColorScheme.PrimaryColor;
        primaryBackgroundColorSwitcher.SetColor(currentColorScheme.PrimaryColor);
        MacekMaterial.color = currentColorScheme.SecondaryColor;
    }

    public void NextBackground()
    {
        currentColorScheme = colorSchemeFeed.Pull();
        ShowCircle();
    }

    private void ShowCircle()
    {
        Circle.SetActive(true);
        circleTransform.anchoredPosition = CalculateCirclePosition();
        StartCoroutine(ResizeCircle());
    }

    private IEnumerator ResizeCircle()
    {
        var currentScale = circleTransform.localScale;
        circleSpriteRenderer.color = currentColorScheme.PrimaryColor;
        // While the circle grows it sorts just above the primary background; afterwards both move
        // three places further back.
        PrimaryBackground.sortingOrder = -99;
        circleSpriteRenderer.sortingOrder = -98;
        primaryBackgroundColorSwitcher.SetColorSmoothly(currentColorScheme.PrimaryColor);
        while (circleTransform.localScale != CircleTargetScale)
        {
            // Each frame moves at most deltaTime * ScaleSpeed units along the straight path. From
            // Vector3.one to the default target (500, 500, 0), that path is about 706 units, or
            // roughly 70 seconds at the default speed of 10.
            currentScale = Vector3.MoveTowards(currentScale, CircleTargetScale, Time.deltaTime * ScaleSpeed);
            circleTransform.localScale = currentScale;
            yield return null;
        }

        ToggleBackgroundMacki();
        // The material and camera colours change only after the circle covers the view, so the
        // switch is hidden behind it.
        MacekMaterial.color = currentColorScheme.SecondaryColor;
        Camera.main.backgroundColor = currentColorScheme.PrimaryColor;
        PrimaryBackground.sortingOrder = -102;
        circleSpriteRenderer.sortingOrder = -101;
        circleTransform.localScale = Vector3.one;
        Circle.SetActive(false);
    }

    private Vector2 CalculateCirclePosition()
    {
        // With no active barrel, the circle starts from the world origin; the position is then
        // shifted 3 units down and converted to canvas coordinates.
        var targetPosition = BarrelController.Instance.ActiveBarrel == null ? Vector2.zero : (Vector2)BarrelController.Instance.ActiveBarrel.transform.position;
        targetPosition.y -= 3;
        return CanvasHelper.WorldToCanvas(targetPosition, canvasRect);
    }

    private void ToggleBackgroundMacki()
    {
        // Deactivating and reactivating the object fires OnDisable and then OnEnable on it and its
        // children.
        backgroundMacki.gameObject.SetActive(false);
        backgroundMacki.gameObject.SetActive(true);
    }
}
