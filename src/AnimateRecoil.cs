using System.Collections;
using UnityEngine;

/// <summary>
/// Kicks the object back along its local down axis and eases it back to where it rests.
/// </summary>
public class AnimateRecoil : MonoBehaviour
{
    public float Distance = 0.3f;
    public float Duration = 0.3f;

    Vector3 restPosition;

    void Awake()
    {
        restPosition = transform.localPosition;
    }

    public void Animate()
    {
        StartCoroutine(Recoil());
    }

    IEnumerator Recoil()
    {
        var recoilPosition = restPosition + transform.localRotation * Vector3.down * Distance;
        for (float time = 0f; time < Duration; time += Time.deltaTime)
        {
            transform.localPosition = Vector3.Lerp(recoilPosition, restPosition, time / Duration);
            yield return null;
        }

        transform.localPosition = restPosition;
    }
}
