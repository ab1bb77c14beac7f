/*
 * Serializable pair of primary and secondary colours, editable as one inspector field.
 */
using UnityEngine;

[System.Serializable]
public class ColorScheme
{
    public Color PrimaryColor;
    public Color SecondaryColor;
}
