using System;
using UnityEngine;

/// <summary>
/// A named end-cap texture for the path lines, set up by VectrosityConfig.
/// </summary>
[Serializable]
public class EndCap
{
    public string Name;
    public Texture2D Texture;
}
