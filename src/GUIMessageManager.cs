/*
 * Shows in-game messages: top-screen banners for a new stage, a new record or a fast shot, a
 * boss-fight banner, and pooled floating messages placed beside barrels with their points. Banners
 * go through ShowCustomMessage, which drops any banner while a short lock is active; stage and
 * record banners set that lock after showing. Start subscribes to level changes and new high
 * scores, so those banners appear without direct calls. Floating messages take the next object
 * from the ObjectPool on this object and fill its GUIMessage.
 */
using System.Collections;
using UnityEngine;

public class GUIMessageManager : MonoBehaviour
{
    public static GUIMessageManager Instance;

    public GameObject BarrelMessage;
    public GameObject TopScreenMessage;
    public GameObject BossFightMessage;

    public float BarrelMessageXOffset = 1.5f;
    public float MessageLockDuration = 0.5f;

    public Color ColorFastShot;
    public Color ColorNextLevel;
    public Color ColorHighScore;

    bool locked = false;
    Quaternion quaternionZero;
    ObjectPool messagePool;
    TMPro.TextMeshProUGUI topScreenTMP;
    /// <summary>
    /// Limits the record banner to once for the lifetime of this manager.
    /// </summary>
    bool newRecordShown = false;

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
        quaternionZero = new Quaternion();
        TopScreenMessage.SetActive(false);
        messagePool = gameObject.GetComponent<ObjectPool>();

        newRecordShown = false;

        BossFightMessage.SetActive(false);
    }

    private void Start()
    {
        messagePool.Next().GetComponent<TMPHelper>().Buffer();
        topScreenTMP = TopScreenMessage.GetComponent<TMPro.TextMeshProUGUI>();

        // Subscribing in Start relies on Unity running every Awake first, so the other singletons'
        // Instance fields are already set.
        LevelController.Instance.OnLevelChanged += ShowNextLevelMessage;
        Score.Instance.OnNewHighScore += ShowHighScoreMessage;
    }

    public void ShowBossFightMessage()
    {
        // Deactivating first makes SetActive(true) fire the enable callbacks again even when the
        // banner is already showing, so the banner restarts.
        BossFightMessage.SetActive(false);
        BossFightMessage.SetActive(true);
    }

    public void ShowNextLevelMessage()
    {
        ShowCustomMessage("Stage " + LevelController.Instance.CurrentLevelNumber, ColorNextLevel);
        // The lock comes after the show, so this banner is displayed and then protected for
        // MessageLockDuration seconds.
        Lock();
    }

    public void ShowHighScoreMessage()
    {
        if (newRecordShown)
        {
            return;
        }

        newRecordShown = true;
        ShowCustomMessage("NEW RECORD!", ColorHighScore);
        Lock();
    }

    public void ShowSpeedMessage()
    {
        // There is no lock here, so any later banner can replace a fast-shot banner at once. A
        // locked stage or record banner causes this call to be dropped.
        ShowCustomMessage("FAST SHOT!", ColorFastShot);
    }

    void ShowCustomMessage(string text, Color color)
    {
        if(locked)
        {
            return;
        }

        topScreenTMP.text = text;
        // The text starts fully transparent; only the RGB of the given colour is kept.
        color.a = 0f;
        topScreenTMP.color = color;

        TopScreenMessage.SetActive(false);
        TopScreenMessage.SetActive(true);
    }

    void Lock()
    {
        // Returning while locked keeps a single lock coroutine running, so a second request does
        // not extend the first.
        if (locked)
        {
            return;
        }

        StartCoroutine(LockForSeconds());
    }

    IEnumerator LockForSeconds()
    {
        locked = true;
        yield return new WaitForSeconds(MessageLockDuration);
        locked = false;
    }

    public void ShowScoreMessage(Vector3 position)
    {
        ShowMessage(GetMessageTitle(), position);
    }

    public void ShowBossDefeatMessage(Vector3 position)
    {
        // The fixed x of -2 becomes -0.5 after the default 1.5 offset in ShowMessage, and the
        // points line shows the boss defeat score.
        ShowMessage("GREAT!", new Vector3(-2f, position.y, position.z), "+" + Score.Instance.BossDefeatScore);
    }

    public void ShowLuckyMessage(Vector3 position)
    {
        ShowMessage("LUCKY!", position);
    }

    void ShowMessage(string text, Vector3 position, string points)
    {
        // Pulls the message toward x = 0. With an offset of 1.5, x 2 becomes 0.5 and x -2 becomes
        // -0.5, while x exactly 0 becomes 1.5.
        position.x = position.x > 0 ? position.x - BarrelMessageXOffset : position.x + BarrelMessageXOffset;

        GameObject message = messagePool.Next();

        message.transform.SetPositionAndRotation(position, quaternionZero);

        message.SetActive(true);

        message.GetComponent<GUIMessage>().SetMessage(text, points);
    }

    void ShowMessage(string text, Vector3 position)
    {
        // The points line reads LastScore at call time, so a LastScore of 5 gives "+5".
        ShowMessage(text, position, GetMessageSecondaryTitle());
        
    }

    string GetMessageTitle()
    {
        if (Score.Instance.LastScoreType.Equals(Score.ScoreType.PerfectShot))
        {
            return "PERFECT!";
        }
        else
        {
            // Non-perfect shots get an empty main line, leaving only the points line.
            return string.Empty;
        }
    }

    string GetMessageSecondaryTitle()
    {
        return "+" + Score.Instance.LastScore;
    }
}
