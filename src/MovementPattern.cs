/*
 * Asset describing a barrel movement: points are offsets from the barrel's position, visited back
 * and forth, and an empty list means the barrel stays still.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Movement Pattern/2D")]
public class MovementPattern : ScriptableObject
{
    public enum Pattern
    {
        Static = 1,
        Vertical = 2,
        Horizontal = 3,
        Sinusoidal = 4,
        Square = 5
    }
    public Pattern MovementType;
    public List<Vector2> MovementPoints;
    public float MovementSpeed = 1f;
}
