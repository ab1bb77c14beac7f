/*
 * Single static instance that keeps a UI Text hidden until ShowMessage sets its text and makes it
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIController : MonoBehaviour
{
    public Text LblMessage;
    public static GUIController Instance;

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
        // Hidden at startup, so nothing shows before the first ShowMessage.
        LblMessage.enabled = false;
    }

    public void ShowMessage(string text)
    {
        LblMessage.text = text;
        LblMessage.enabled = true;
    }
}
