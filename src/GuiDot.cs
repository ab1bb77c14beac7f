/*
 * UI dot that can be lit with a color, faded out, or made to show a warning label. Awake finds the
 * child label, takes the first child's Image as the main dot and its own Image as the background,
 * and makes the background fully transparent.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GuiDot : MonoBehaviour
{
    public Color HighlightColor = new Color(0.05f, 0.91f, 1.0f);
    public Color PerfectColor;

    private Image imgMain;
    private Image imgBackground;

    private TextMeshProUGUI txt;

    private void Awake()
    {
        txt = gameObject.GetComponentInChildren<TextMeshProUGUI>(true);

        if (transform.childCount > 0)
            imgMain = transform.GetChild(0).gameObject.GetComponent<Image>();

        imgBackground = gameObject.GetComponent<Image>();
        imgBackground.color = new Color(0, 0, 0, 0);
    }

    public void Highlight()
    {
        // Passing the background's own color means that only a counted perfect shot can change it.
        Highlight(HighlightColor, imgBackground.color);
    }

    public void Highlight(Color primaryColor, Color secondaryColor)
    {
        // The background changes only when the last score was a perfect shot. Otherwise it keeps
        // its current color.
        if (Score.Instance.LastScoreType.Equals(Score.ScoreType.PerfectShot))
        {
            if(Settings.Instance.CountPerfectShots)
                imgBackground.color = PerfectColor;
            else
                imgBackground.color = secondaryColor;
        }

        imgMain.color = primaryColor;
    }

    public void SmoothDisable(float speed)
    {
        StartCoroutine(FadeOut(speed));
    }

    public void ShowWarning()
    {
        txt.gameObject.SetActive(true);
    }

    IEnumerator FadeOut(float speed)
    {

        Color currentColor = imgMain.color;

        while (currentColor.a > 0.01f)
        {
            currentColor.a = Mathf.MoveTowards(currentColor.a, 0, Time.deltaTime * speed);
            imgMain.color = currentColor;
            yield return null;
        }
    }
}
