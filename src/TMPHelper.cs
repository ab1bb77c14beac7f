using TMPro;
using UnityEngine;

public class TMPHelper : MonoBehaviour
{
    /// <summary>
    /// Builds the mesh of every text below, inactive ones too, so showing them later costs no
    /// set-up.
    /// </summary>
    public void Buffer()
    {
        foreach (var text in gameObject.GetComponentsInChildren<TMP_Text>(true))
        {
            text.ForceMeshUpdate();
        }
    }
}
