/*
 * Triggers the star or flash glow by activating its object; the Glow component on it plays and
 * then hides it again.
 */
using UnityEngine;

public class GlowManager : MonoBehaviour
{

    public GameObject GlowStars;
    public GameObject GlowFlash;

    public void Stars()
    {
        GlowStars.SetActive(true);
    }

    public void Flash()
    {
        GlowFlash.SetActive(true);
    }
}
