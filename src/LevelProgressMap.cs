/*
 * Draws the level progress bar: a line with one dot per barrel plus one, with the current dot
 * highlighted on LevelController's barrel events. Each level change runs Refresh, which pulls the
 * next colour scheme, hands the old line and dots to a fading copy, plays the explode effect at
 * the new first slot and starts SmoothLineExpand. That coroutine grows the line and spawns a dot
 * through SpawnDot each time the width passes a slot. It shares nextDotPosition and the dots list
 * with SpawnDot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelProgressMap : MonoBehaviour
{

    public GuiDot ProgressDotPrefab;
    public GuiDot ProgressDotExplodePrefab;
    public List<ColorScheme> ColorSchemes;
    RectTransform progressLine;
    Image progressLineImage;
    RectTransform oldProgressLine;
    float nextDotPosition;
    List<GuiDot> dots;
    RectTransform rect;
    Vector2 currPosition;
    float previousDotPosition;
    GameObject dotExploded;

    [Header("Settings")]
    public float DistanceBetweenDots = 30f;

    private ListLooper<ColorScheme> colorFeed;
    ColorScheme currentColorScheme;

    void Awake()
    {
        // Built in Awake so the looper exists before Start's first Refresh pulls a colour scheme.
        this.colorFeed = new ListLooper<ColorScheme>(ColorSchemes, ListLooper<ColorScheme>.LoopType.Continous);

    }
    // Use this for initialization
    void Start()
    {
        rect = gameObject.GetComponent<RectTransform>();
        currPosition = rect.anchoredPosition;

        dots = new List<GuiDot>();
        progressLine = transform.GetChild(0).gameObject.GetComponent<RectTransform>();
        progressLineImage = progressLine.gameObject.GetComponent<Image>();

        LevelController.Instance.OnLevelChanged += RefreshForLevelChange;
        LevelController.Instance.OnBarrelChanged += HighlightDot;

        dotExploded = Instantiate(ProgressDotExplodePrefab.gameObject, transform);
        dotExploded.SetActive(false);

        FirstRefresh();
    }

    void FirstRefresh()
    {
        // The first map uses the scheme at index 1 and is skipped when there are fewer than two
        // schemes.
        if (LevelController.Instance.LevelConfig.LevelSchemes != null && LevelController.Instance.LevelConfig.LevelSchemes.Count > 1)
        {
            Refresh(LevelController.Instance.LevelConfig.LevelSchemes[1].BarrelsInLevel);
        }

    }

    public void HighlightDot(int index)
    {
        if (index >= dots.Count || index < 0)
        {
            Debug.Log("Dot index incorrect");
            return;
        }

        dots[index].Highlight(currentColorScheme.SecondaryColor, currentColorScheme.PrimaryColor);
    }

    void RefreshForLevelChange()
    {
        Refresh(LevelController.Instance.CurrentLevel.BarrelsInLevel);
    }

    void Refresh(int numberOfElements)
    {

        currentColorScheme = this.colorFeed.Pull();

        progressLineImage.color = currentColorScheme.PrimaryColor;

        numberOfElements++; //Add blue dot

        // Centres the dots on zero: 3 barrels give 4 dots spaced 30 apart, from -45 to 45.
        nextDotPosition = -DistanceBetweenDots * (numberOfElements - 1) / 2f;

        SpawnDotExploded();

        // The offset is the new first slot minus the old last slot (-previousDotPosition): with
        // old dots at -45..45 and a new start of -75, it is -120, which puts the old last dot on
        // the new first slot.
        RemovePreviousMap(nextDotPosition + previousDotPosition);

        previousDotPosition = nextDotPosition;

        // The line spans the first to the last dot, -2 × -45 = 90 in that example.
        StartCoroutine(SmoothLineExpand(nextDotPosition * -2f));

        // StartCoroutine runs until the first yield, and that pass already spawns dot 0, so it can
        // be highlighted here.
        HighlightDot(0);
    }

    void SpawnDotExploded()
    {
        dotExploded.GetComponent<RectTransform>().anchoredPosition = new Vector2(nextDotPosition, 0);
        dotExploded.SetActive(false);
        dotExploded.SetActive(true);
    }


    void SpawnDot(bool big)
    {
        GameObject newDot = Instantiate(ProgressDotPrefab.gameObject, transform);
        GuiDot guiDot = newDot.GetComponent<GuiDot>();
        RectTransform newRect = newDot.GetComponent<RectTransform>();
        newRect.anchoredPosition = new Vector2(nextDotPosition, 0);
        if (big)
        {
            newRect.localScale *= 1.3f;
            if (Settings.Instance.SuperSlimeCustomConfig.BossFightsEnabled
                    && LevelController.Instance.CurrentLevel.BossAtLevelEnd)
            {
                guiDot.ShowWarning();
            }

        }
        nextDotPosition += DistanceBetweenDots;
        dots.Add(guiDot);
    }

    void SetLineWidth(float w)
    {
        progressLine.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, w);
    }

    void SetParentPosition(float p, float maxSize)
    {
        currPosition.x = maxSize - p;
        rect.anchoredPosition = currPosition;
    }

    void SetLinePosition(Vector2 p)
    {
        progressLine.anchoredPosition = p;
    }

    IEnumerator SmoothLineExpand(float size)
    {
        // Lerp only approaches size, so the loop stops at 99% of it.
        float loopSize = size * 0.99f;
        float currentSize = 0f;
        Vector2 linePosition = new Vector2(-size / 2, 0);
        float nextDotSpawnPos = -10;
        SetLinePosition(linePosition);
        SetParentPosition(currentSize, size);
        SetLineWidth(currentSize);


        // Size 90 with spacing 30 gives 4 dots; the 4th is spawned big as the end dot.
        int dotsToGenerate = (int)(size / DistanceBetweenDots) + 1;
        int generatedDots = 0;
        while (currentSize < loopSize)
        {
            currentSize = Mathf.Lerp(currentSize, size, Time.deltaTime * 3);
            SetLineWidth(currentSize);
            linePosition.x = (currentSize - size) / 2;
            SetLinePosition(linePosition);
            SetParentPosition(currentSize, size);

            if (currentSize >= nextDotSpawnPos)
            {
                // The bound is re-read after each spawn, and advancing nextDotSpawnPos usually
                // turns it negative, ending the loop. With size 90 the thresholds are -10, 20, 50
                // and 80, so the first frame already spawns a dot.
                for (int i = 0; i <= (currentSize - nextDotSpawnPos) % DistanceBetweenDots; i++)
                {
                    generatedDots++;
                    if (generatedDots >= dotsToGenerate)
                    {
                        SpawnDot(true);
                    }
                    else
                    {
                        SpawnDot(false);
                    }

                    nextDotSpawnPos += DistanceBetweenDots;
                }
            }
            yield return null;
        }
    }

    void RemovePreviousMap(float offset)
    {
        // Nothing to move on the first refresh, when no dots exist yet.
        if (dots.Count == 0)
        {
            return;
        }

        GameObject oldProgressMap = new GameObject("OldProgress", typeof(RectTransform));
        oldProgressMap.transform.SetParent(rect, false);
        // The copied line keeps the old map visible while the live line is reused.
        Instantiate(progressLine.gameObject, oldProgressMap.transform);

        for (int i = 0; i < dots.Count; i++)
        {
            dots[i].transform.SetParent(oldProgressMap.transform);
        }

        oldProgressMap.GetComponent<RectTransform>().anchoredPosition = new Vector2(offset, 0f);

        LevelProgressFadeOut levelProgressFadeOut = oldProgressMap.AddComponent<LevelProgressFadeOut>();
        levelProgressFadeOut.FadeOut(2, Vector2.left / 10f);
        // Emptied so the new map's dots start at index 0 for HighlightDot.
        dots.Clear();
    }

}
