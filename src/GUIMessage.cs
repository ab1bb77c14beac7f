/*
 * Fills the two TextMeshPro lines of a message object. The one-argument form clears the secondary
 * line by giving it an empty string.
 */
using TMPro;
using UnityEngine;

public class GUIMessage : MonoBehaviour
{
    public TextMeshPro MainText;
    public TextMeshPro SecondaryText;

    public void SetMessage(string mainText)
    {
        SetMessage(mainText, string.Empty);
    }

    public void SetMessage(string mainText, string secondaryText)
    {
        MainText.text = mainText;
        SecondaryText.text = secondaryText;
    }
}
