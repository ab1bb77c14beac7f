/*
 * Holds one shared VectrosityConfig. On wake it registers each listed end cap with Vectrosity in
 * Mirror style, using the same texture for both ends. GetEndCap returns the first entry's texture
 * and throws on an empty array.
 */
using System;
using UnityEngine;
using Vectrosity;

[Serializable]
public class VectrosityConfig : MonoBehaviour
{
    public bool UseEndCap;
    public GameObject EndCapObj;
    public EndCap[] EndCaps;

    public static VectrosityConfig Instance;

    void Awake()
    {
        //Destroy duplicates
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        SetEndCaps();
    }

    void SetEndCaps()
    {
        // End caps are registered only when UseEndCap is false.
        if (UseEndCap)
        {
            return;
        }

        foreach (var endCap in EndCaps)
        {
            // Any exception from removal is discarded so the registration below still runs.
            try
            {
                VectorLine.RemoveEndCap(endCap.Name);
            }
            catch { }

            VectorLine.SetEndCap(endCap.Name, Vectrosity.EndCap.Mirror, endCap.Texture, endCap.Texture);
        }
    }

    public Texture2D GetEndCap()
    {
        if (EndCaps.Length == 0)
        {
            throw new UnityException("No end caps");
        }

        return EndCaps[0].Texture;
    }
}
